using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    /// <summary>
    /// Class to map the controls with its respective helpIDs
    /// </summary>
    internal class SyvaTiaHelpProvider
    {
        #region Member Variables
        /// <summary>
        /// variable to store the controls belonging to container
        /// </summary>
        private static Control ctrl;

        /// <summary>
        /// variable to store the controls with its help IDs 
        /// </summary>
        private Dictionary<Control, string> m_controlToHelpMapping = new Dictionary<Control, string>();

        /// <summary>
        /// variable to store the xml file
        /// </summary>
        private static XmlDocument m_xmlDoc;

        /// <summary>
        /// variable to store the element Name
        /// </summary>
        private static XmlElement m_nameNode;

        /// <summary>
        /// variable to store the element HelpID
        /// </summary>
        private static XmlElement m_helpIDNode;

        /// <summary>
        /// variable to store the element ChildControl
        /// </summary>
        private static XmlElement m_childNode;

        /// <summary>
        /// variable to store the help ID
        /// </summary>
        private string m_helpID;
        #endregion

        #region Public Methods
        /// <summary>
        /// Create the help XML with a particular structure
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="helpXmlPath"></param>
        public void CreateXml(Control parentControl, string helpXmlPath)
        {
            XmlElement root;
            XmlElement controlElement;
            XmlElement nameElement;
            XmlElement helpIDElement;
            XmlAttribute att;
            XmlProcessingInstruction instruction;
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaHelpProvider::CreateXml");
                if (parentControl != null && !string.IsNullOrEmpty(helpXmlPath))
                {
                    // The static document is valid only during this call and is reset to null in
                    // the finally block. parseNode relies on it being set.
                    m_xmlDoc = new XmlDocument();

                    // Create the processing instruction
                    instruction = m_xmlDoc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                    m_xmlDoc.AppendChild(instruction);

                    // Create the root element with tag name as "Pane"
                    root = m_xmlDoc.CreateElement("Pane");
                    m_xmlDoc.AppendChild(root);

                    // Create the child element with tag name as "Control"
                    controlElement = m_xmlDoc.CreateElement("Control");
                    // Resulting shape: Pane/Control with a HelpIDGroup attribute, Name and HelpID,
                    // followed by nested ChildControl elements, each holding Name, HelpID and
                    // further ChildControl entries.
                    root.AppendChild(controlElement);
                    // Create an attribute named 'HelpIDGroup' which will contain Tab ID or ButtonGroup ID
                    // i.e which control group will it be associated with
                    att = m_xmlDoc.CreateAttribute("HelpIDGroup");
                    // The attribute is written with an empty value and is not read by
                    // AssignHelpIds.
                    controlElement.Attributes.Append(att);

                    // Create the element with tag name as "Name"
                    nameElement = m_xmlDoc.CreateElement("Name");
                    nameElement.InnerText = parentControl.Name;
                    controlElement.AppendChild(nameElement);

                    //Create the element for HelpID with empty text
                    helpIDElement = m_xmlDoc.CreateElement("HelpID");
                    // HelpID elements are written empty so they can be filled in by hand. Empty
                    // IDs are inherited when the file is read back.
                    helpIDElement.InnerText = string.Empty;
                    controlElement.AppendChild(helpIDElement);

                    parseNode(parentControl, controlElement);

                    //Save the document
                    m_xmlDoc.Save(helpXmlPath);
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.Level3, "", "Parameters are not valid.");
                    // A null control or an empty path throws, and no file is written.
                    throw new Exception("Parameters are not valid.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaHelpProvider::CreateXml");
                m_xmlDoc = null;
                instruction = null;
                root = null;
                controlElement = null;
                nameElement = null;
                helpIDElement = null;
            }
        }


        /// <summary>
        /// sets the controls with its help IDs 
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="parentElement"></param>
        /// <param name="helpFunction"></param>
        public Dictionary<Control, string> AssignHelpIds(Control parentControl, XmlElement parentElement, HelpEventHandler helpFunction)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaHelpProvider::AssignHelpIds");
                //Find out the controls with its help ID
                SetHelpID(parentElement, parentControl);
                //assign the help Function to all the controls
                foreach (Control ctrl in m_controlToHelpMapping.Keys)
                {
                    // The mapping is cumulative across calls on the same instance. A second call
                    // adds duplicate keys, which throws, and already-mapped controls would get the
                    // handler again.
                    ctrl.HelpRequested += helpFunction;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                // The exit trace name says CreateXml although this is AssignHelpIds.
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaHelpProvider::CreateXml");
            }
            return m_controlToHelpMapping;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// function to parse node
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="parentElement"></param>
        private static void parseNode(Control parentControl, XmlElement parentElement)
        {
            try
            {
                // If the passed control has child controls
                System.Collections.IEnumerator myEnumerator = parentControl.Controls.GetEnumerator();
                myEnumerator.Reset(); //reset the enumerator

                while (myEnumerator.MoveNext())
                {
                    // Child elements are emitted in the order of the Controls collection.
                    // AssignHelpIds walks XML siblings and controls in step, so the file has to
                    // keep that order.
                    ctrl = myEnumerator.Current as Control;
                    //Create the new Element
                    m_childNode = m_xmlDoc.CreateElement("ChildControl");
                    parentElement.AppendChild(m_childNode);
                    m_nameNode = m_xmlDoc.CreateElement("Name");
                    m_nameNode.InnerText = ctrl.Name;
                    m_childNode.AppendChild(m_nameNode);
                    m_helpIDNode = m_xmlDoc.CreateElement("HelpID");
                    m_helpIDNode.InnerText = string.Empty;
                    m_childNode.AppendChild(m_helpIDNode);

                    // if this child control has controls, parse this control
                    if (ctrl.Controls.Count > 0)
                    {
                        parseNode(ctrl, m_childNode);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Find out the controls with its help ID
        /// </summary>
        /// <param name="root"></param>
        /// <param name="currentControl"></param>
        private void SetHelpID(XmlElement root, Control currentControl)
        {

            try
            {
                System.Collections.IEnumerator myEnumerator = currentControl.Controls.GetEnumerator();
                myEnumerator.Reset(); //reset the enumerator

                // This loop walks XML siblings and the controls of the same parent together in
                // lockstep. Names are checked, but a mismatch does not realign the two, so it only
                // skips that pair.
                do
                {
                    //load the node for name
                    m_nameNode = root.SelectSingleNode("Name") as XmlElement;
                    //check if the controls stored in xmlfile and collection is same or not
                    if (m_nameNode != null && m_nameNode.InnerText.Trim() == currentControl.Name)
                    {
                        m_helpIDNode = root.SelectSingleNode("HelpID") as XmlElement;
                        //check to see if the help id is empty or has some value
                        if (m_helpIDNode == null || string.IsNullOrEmpty(m_helpIDNode.InnerText.Trim()))
                        {
                            // check if parent is null
                            if (currentControl.Parent != null)
                            {
                                // m_helpID is the most recent non-empty ID met in document order,
                                // not necessarily the ancestor's ID. For example, with siblings A
                                // (HelpID 10) and B (empty), B is mapped to 10.
                                if (!string.IsNullOrEmpty(m_helpID))
                                {
                                    //use the parent's help ID to fill the empty help ID
                                    m_controlToHelpMapping.Add(currentControl, m_helpID);
                                }
                                else
                                {
                                    m_controlToHelpMapping.Add(currentControl, "");
                                }  
                            }
                        }
                        else
                        {
                            //remember this help ID for the following controls
                            m_controlToHelpMapping.Add(currentControl, m_helpIDNode.InnerText.Trim());
                            // This value persists across calls on the same instance and is carried
                            // into later walks.
                            m_helpID = m_helpIDNode.InnerText.Trim();
                        }
                    }

                    //load the node for child node
                    m_childNode = root.SelectSingleNode("ChildControl") as XmlElement;
                    if (m_childNode != null)
                    {
                        // Recursion starts at the first child control, paired with the first
                        // ChildControl element. If the control has no children, the entries are skipped.
                        myEnumerator = currentControl.Controls.GetEnumerator();
                        if (myEnumerator.MoveNext())
                        {
                            SetHelpID(m_childNode, myEnumerator.Current as Control);
                        }
                    }

                    root = root.NextSibling as XmlElement;
                    if (currentControl.Parent != null)
                    {
                        //sync up the data by checking current control in parent's collection
                        // (by index: Mono's enumerator throws on Current before the first and after the last control)
                        Control.ControlCollection siblings = currentControl.Parent.Controls;
                        int next = siblings.IndexOf(currentControl) + 1;
                        // After the last sibling there is no next control, so the loop ends.
                        currentControl = next < siblings.Count ? siblings[next] : null;
                    }
                    else
                    {
                        // At the top level there is no parent to advance through, so only the root
                        // control is processed.
                        currentControl = null;
                    }
                } while (root != null && currentControl != null);

            }
            catch
            {
                throw;
            }

        }
        #endregion
    }
}
