namespace LanbeLio.Client.SAML
{
    /// <summary>
    /// The tokens that a SAML sign-in leaves for the web pages the add-in opens.
    /// </summary>
    public class SAMLTokens
    {
        private static readonly SAMLTokens s_default = new SAMLTokens();

        public static SAMLTokens Default
        {
            get { return s_default; }
        }

        public string SP_SAML_AT_COOKIE { get; set; }

        public string SP_SAML_JWT_COOKIE { get; set; }
    }
}
