// Stand-in for the data-analysis core libraries (outside code): a user message carried by an application exception.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IUserMessage
    {
        int MessageId { get; }
    }
}
