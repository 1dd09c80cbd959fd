namespace WELRINIX.Services.Common.Client {
   /// <summary>
   /// Names of the service configurations: the environments the clients can point at.
   /// </summary>
   public enum ConfigurationName {
      Local,
      Development,
      QA,
      Staging,
      Production,
   }
}
