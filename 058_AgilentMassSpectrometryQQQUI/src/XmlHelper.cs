using System;
using System.Xml;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	class XmlHelper
	{
		/// <summary>
		/// return node exit status
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static bool xmlHasNode(XmlNode parentNode, string xpath)
		{
			return HasNode( parentNode, null, xpath );
		}

		/// <summary>
		/// return node exit status
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="nsmgr"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static bool HasNode(XmlNode parentNode, XmlNamespaceManager nsmgr, string xpath)
		{
			XmlNode node = null;
			if (parentNode != null)
			{
				if (nsmgr != null)
				{
					node = parentNode.SelectSingleNode(xpath, nsmgr);
				}
				else 
				{
					node = parentNode.SelectSingleNode(xpath);
					
				}
			}
			return ( node != null );
		}

		/// <summary>
		/// Get Int node value
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static int GetNodeInt(XmlNode parentNode, string xpath)
		{
			return GetNodeInt( parentNode, null, xpath );
		}

		/// <summary>
		/// -1 stands for both a missing node and an unparsable one, so a real -1 value looks the
		/// same.
		/// </summary>
		public static int GetNodeInt(XmlNode parentNode, XmlNamespaceManager nsmgr, string xpath)
		{
			string value = GetNodeString(parentNode, nsmgr, xpath);
			int nodeValue = -1;
			if (value.Length > 0)
			{
				if (Int32.TryParse(value, out nodeValue))
				{
					return nodeValue;
				}
			}
			return -1;
		}

		public static double GetNodeDouble(XmlNode parentNode, string xpath)
		{
			return GetNodeDouble( parentNode, null, xpath );
		}

		/// <summary>
		/// 0 stands for both a missing node and an unparsable one. Parsing uses the current
		/// culture.
		/// </summary>
		public static double GetNodeDouble(XmlNode parentNode, XmlNamespaceManager nsmgr, string xpath)
		{
			string value = GetNodeString(parentNode, nsmgr, xpath);
			double nodeValue = 0d;
			if (value.Length > 0)
			{
				if (Double.TryParse(value, out nodeValue))
				{
					return nodeValue;
				}
			}
			return 0d;
		}

		/// <summary>
		/// get node value
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static string GetNodeString(XmlNode parentNode, string xpath)
		{
			return GetNodeString( parentNode, null, xpath );
		}

		/// <summary>
		/// get node value
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="xpath"></param>
		/// <returns></returns>
		public static string GetNodeString(XmlNode parentNode, XmlNamespaceManager nsmgr, string xpath)
		{
			if (parentNode != null)
			{
				XmlNode node = null;
				if (nsmgr != null)
				{
					node = parentNode.SelectSingleNode(xpath, nsmgr);
				}
				else
				{
					node = parentNode.SelectSingleNode(xpath);
				}
				if (node != null)
				{
					return node.InnerText;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Formats with the current culture, which GetNodeDouble also uses.
		/// </summary>
		public static bool SetNode(XmlNode parentNode, string xpath, double value)
		{
			return SetNode(parentNode, xpath, value.ToString());
		}
		public static bool SetNode(XmlNode parentNode, string xpath, double value, string format)
		{
			return SetNode(parentNode, xpath, value.ToString(format));
		}

		/// <summary>
		/// set node value
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="xpath"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool SetNode(XmlNode parentNode, string xpath, string value)
		{
			if (parentNode != null)
			{
				XmlNode node = parentNode.SelectSingleNode(xpath);
				if (node != null)
				{
					if (value != null)
					{
						node.InnerText = value;
					}
					else
					{
						node.InnerText = string.Empty;
					}
					return true;
				}
			}
			return false;
		}
	}
}
