// Stand-in for the RC driver framework's process interface of a module driver (outside code): takes the configuration, then holds the
// "method" (and, for a sampler, "pretreatment") container.
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueProcessIF : RCKeyValueDriverIF, IRCProcessIFMethod, IRCProcessIFPretreat, IRCProcessIFSettings
    {
        public void SetConfigSettings(string configSettings)
        {
            Container(ConfigContainer).Load(configSettings);
        }

        public void GetDefaultMethodSettings(out string methodSettings)
        {
            methodSettings = NewContainer(MethodContainer).Save();
        }

        public void SetMethodSettings(string methodSettings)
        {
            Container(MethodContainer).Load(methodSettings);
        }

        public void GetMethodSettings(out string methodSettings)
        {
            methodSettings = Container(MethodContainer).Save();
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            pretreatSettings = NewContainer(PretreatmentContainer).Save();
        }

        public void SetPretreatSettings(string pretreatSettings)
        {
            Container(PretreatmentContainer).Load(pretreatSettings);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            pretreatSettings = Container(PretreatmentContainer).Save();
        }
    }
}
