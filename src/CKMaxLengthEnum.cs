/*
 * Both members equal 15, so converting 15 to text may give either name.
 */
namespace SelsaNo
{
    public enum CKMaxLengthEnum
    {
        CKMaxLenUserName = 15,
        CKMaxLenComputerName = 15,
    }
}
