/*
 * Holds descriptive strings for a method. Copy builds a new struct with each of its six fields
 * assigned from this one.
 */
namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    public struct METHOD_INFO
    {
        public string methodName;
        public string ionSource;
        public string polarity;
        public string ionMode;
        public string methodID;
        public string comments;

        /// <summary>
        /// Strings are immutable, so the copy sharing their references is independent in effect.
        /// </summary>
        public METHOD_INFO Copy()
        {
            METHOD_INFO tmp = new METHOD_INFO();
            tmp.methodID = this.methodID;
            tmp.methodName = this.methodName;
            tmp.polarity = this.polarity;
            tmp.ionMode = this.ionMode;
            tmp.ionSource = this.ionSource;
            tmp.comments = this.comments;
            return tmp;
        }
    }
}
