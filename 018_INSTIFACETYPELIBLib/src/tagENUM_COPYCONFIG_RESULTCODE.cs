/*
 * Two copy-configuration result codes, one positive and one negative.
 */
namespace INSTIFACETYPELIBLib {
    public enum tagENUM_COPYCONFIG_RESULTCODE : int {
        COPYCONFIG_LIMIT_VIOLATION = 1074005249,

        COPYCONFIG_WRONG_TYPEID = -2147220222,
    }
}
