/*
 * Selects whether lines are matched by regular expression or listed by name.
 */
namespace Brarovo.Data
{
    public enum TapiLinesFilterType
    {
        REGEX,
        HARDCODE
    }
}
