// Stand-in for the exit codes of the suite's indexed-data (TDA) conversion program (outside code): the code it ends with when a conversion fails.
namespace MSIndexedDataConversion
{
    public enum ExitCode
    {
        FAILURE = 1
    }
}
