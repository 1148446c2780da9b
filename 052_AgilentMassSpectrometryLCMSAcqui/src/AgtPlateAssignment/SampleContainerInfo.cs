/*
 * Declares an empty public class whose only member is an empty private nested class.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtPlateAssignment
{
    public class SampleContainerInfo
    {
        public SampleContainerInfo()
        {
        }
        private class ContainerDataTable
        {
            public ContainerDataTable()
            {
            }
        }
    }
}
