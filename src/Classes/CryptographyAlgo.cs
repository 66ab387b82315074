/*
 * Lists the cipher choices; AES is its only member.
 */
namespace WellaFen.RennoVik.Classes
{
    public enum CryptographyAlgo
    {
        AES
    }
}
