/*
 * Response data kinds xml, html, script, json and text, numbered 0 to 4.
 */
namespace Lanravia.Enum
{
    public enum AjaxValidatorDataType
    {
        xml,
        html,
        script,
        json,
        text
    }
}
