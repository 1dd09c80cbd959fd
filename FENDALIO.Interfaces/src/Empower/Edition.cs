/*
 * Edition codes 1 and 2; lowercase enterprise is an alias for Enterprise.
 */
namespace FENDALIO.Interfaces.Empower
{
    public enum Edition
    {
        Enterprise = 1,

        Branding = 2,
        enterprise = Enterprise,
    }
}
