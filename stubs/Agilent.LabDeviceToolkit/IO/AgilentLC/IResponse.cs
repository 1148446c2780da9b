// Stand-in for the LC device toolkit's response contract (outside code): the answer to a request.
namespace Agilent.LabDeviceToolkit.IO.AgilentLC
{
    public interface IResponse
    {
        IRequest Request { get; }
    }
}
