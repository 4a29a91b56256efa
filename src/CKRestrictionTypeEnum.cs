/*
 * Numbered 0, 1 and 2 by default, so default(CKRestrictionTypeEnum) is CKRestrictionTypeNone.
 */
namespace SelsaNo
{
    public enum CKRestrictionTypeEnum
    {
        CKRestrictionTypeNone,
        CKRestrictionTypeTime,
        CKRestrictionTypeRuns,
    }
}
