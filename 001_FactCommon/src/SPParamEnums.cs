/*
 * Named integer codes for stored procedure parameter data types, parameter directions and message
 * kinds; XMLSPBuilder writes the first two as numbers.
 */
namespace Fact.Common
{
    public enum SPParamDataTypes
    {
        Integer = 3,
        String = 200,
        Bool = 11,
        DateTime = 135,
        Double = 5,
        Image = 205
    }

    public enum SPParamDirections
    {
        Unknown = 0,
        Input = 1,
        Output = 2,
        InputOutput = 3,
        ReturnValue = 4
    }

    public enum SPMessageTypes
    {
        Exec = 0,
        GetBySQL = 1
    }
}
