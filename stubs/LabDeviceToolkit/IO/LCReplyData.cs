// Stand-in for the lab device toolkit's LC reply (outside code): one reply of the module to one instruction.
using System;
using System.Globalization;

namespace LabDeviceToolkit.IO
{
    public class LCReplyData
    {
        /// <summary>Reply header, as the module puts it before the echoed instruction: "RA" and the 4-digit reply code.</summary>
        private const string HeaderFormat = "RA {0:0000} ";

        public LCReplyData(string instruction, string reply, int codeNumber, string codeDescription)
        {
            Instruction = instruction;
            Reply = reply ?? string.Empty;
            CodeNumber = codeNumber;
            CodeDescription = codeDescription ?? string.Empty;
            CodeDescriptionLocalized = CodeDescription;
            UnParsed = string.Format(CultureInfo.InvariantCulture, HeaderFormat, codeNumber) + (instruction + " " + Reply).TrimEnd();
        }

        public string Instruction { get; private set; }

        /// <summary>The reply's parameters, without the instruction name.</summary>
        public string Reply { get; private set; }

        /// <summary>The reply as it came from the module, header included.</summary>
        public string UnParsed { get; private set; }

        public int CodeNumber { get; private set; }

        public string CodeDescription { get; private set; }

        public string CodeDescriptionLocalized { get; private set; }

        public bool IsAcceptedCommand
        {
            get { return CodeNumber == 0; }
        }

        /// <summary>The reply's parameter at that index (comma separated) as a number.</summary>
        public double GetDoubleParam(int index)
        {
            string[] parameters = Reply.Split(',');
            return double.Parse(parameters[index].Trim(' ', '"'), CultureInfo.InvariantCulture);
        }
    }
}
