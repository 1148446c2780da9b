/*
 * Reads and writes text settings stored as Setting/section/key elements in one XML file. The
 * document is loaded in the constructor, and SetValue changes only the in-memory copy until Save
 * writes it back. Typed getters go through GetStringValue and convert the text, returning the
 * supplied default when the node is missing or the text does not convert. Load, save and parse
 * errors are swallowed, so a missing or broken file behaves as an empty settings set.
 */
using System;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	/// <summary>
	/// This class read or write settings from xml file
	/// </summary>
	class XmlSetting
	{
		private XmlDocument _settingXml;
		private string _settingXmlFile;
		public string SettingXmlFile
		{
			get { return _settingXmlFile; }
			set { _settingXmlFile = value; }
		}

		public XmlSetting()
		{
			_settingXml = new XmlDocument();
			try
			{
				// The default location is the customer home instr\default folder when it exists,
				// otherwise the user's application data folder, which is created if absent.
				_settingXmlFile = MSEnvironment.CustomerHome + @"instr\default\";
				if (!Directory.Exists(_settingXmlFile))
				{
					_settingXmlFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Agilent\MassHunter";
					if (!Directory.Exists(_settingXmlFile))
					{
						Directory.CreateDirectory(_settingXmlFile);
					}
				}
				_settingXmlFile = _settingXmlFile + @"\methodtools.xml";
				// A missing file leaves an empty document; the first SetValue then creates the
				// root.
				if (File.Exists(_settingXmlFile))
				{
					_settingXml.Load(_settingXmlFile);
				}
			}
			catch { }
		}

		/// <summary>
		/// The given file is neither created nor required; Save writes to this path later.
		/// </summary>
		public XmlSetting(string xmlFile)
		{
			_settingXmlFile = xmlFile;
			_settingXml = new XmlDocument();
			try
			{
				if (File.Exists(_settingXmlFile))
				{
					_settingXml.Load(_settingXmlFile);
				}
			}
			catch { }
		}

		public void Save()
		{
			try
			{
				// Write failures are silent, so a caller cannot tell whether the settings were
				// stored.
				_settingXml.Save(_settingXmlFile);
			}
			catch { }
		}

		public string GetStringValue(string section, string key, string def)
		{
			try
			{
				// Reads search for a Setting element anywhere in the document, while SetValue uses
				// only the root element.
				XmlNode settingNode = _settingXml.SelectSingleNode("//Setting/" + section);
				if (settingNode != null)
				{
					XmlNode node = settingNode.SelectSingleNode(key);
					if (node != null)
					{
						return node.InnerText;
					}
				}
			}
			catch
			{ }
			return def;
		}

		public bool GetBoolValue(string section, string key, bool def)
		{
			// The default goes in as text so a missing key converts back to the same value; a
			// conversion failure also yields the default.
			string value = GetStringValue(section, key, def.ToString());
			try
			{
				return Convert.ToBoolean(value);
			} catch { }
			return def;
		}

		public int GetIntValue(string section, string key, int def)
		{
			string value = GetStringValue(section, key, def.ToString());
			try
			{
				return Convert.ToInt32(value);
			}
			catch { }
			return def;
		}

		public double GetDoubleValue(string section, string key, double def)
		{
			string value = GetStringValue(section, key, def.ToString());
			try
			{
				return Convert.ToDouble(value);
			}
			catch { }
			return def;
		}

		public bool SetValue(string section, string key, string value)
		{
			try
			{
				// If the root exists under another name, appending a second root element throws
				// and SetValue returns false.
				XmlNode settingNode = _settingXml.SelectSingleNode("Setting");
				if (settingNode == null)
				{
					XmlElement settingElement = _settingXml.CreateElement("Setting");
					_settingXml.AppendChild(settingElement);
					settingNode = _settingXml.SelectSingleNode("Setting");
				}

				XmlNode sectionNode = settingNode.SelectSingleNode(section);
				if (sectionNode == null)
				{
					XmlElement sectionElement = _settingXml.CreateElement(section);
					settingNode.AppendChild(sectionElement);
					sectionNode = settingNode.SelectSingleNode(section);
				}

				XmlNode keyNode = sectionNode.SelectSingleNode(key);
				if (keyNode == null)
				{
					// Section and key become element names, so names that are not valid XML make
					// CreateElement throw and SetValue return false.
					XmlElement keyElement = _settingXml.CreateElement(key);
					XmlText keyText = _settingXml.CreateTextNode(value);
					keyElement.AppendChild(keyText);

					sectionNode.AppendChild(keyElement);
				}
				else
				{
					keyNode.InnerText = value;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// These overloads store ToString text, which the matching Get methods convert back.
		/// </summary>
		public bool SetValue(string section, string key, int value)
		{
			return SetValue(section, key, value.ToString());
		}
		public bool SetValue(string section, string key, double value)
		{
			return SetValue(section, key, value.ToString());
		}
		public bool SetValue(string section, string key, bool value)
		{
			return SetValue(section, key, value.ToString());
		}

	}
}
