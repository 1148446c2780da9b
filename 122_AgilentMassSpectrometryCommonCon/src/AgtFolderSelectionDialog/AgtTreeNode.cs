/*
 * A TreeNode that carries a shell folder and a place id. Its Name is set to the folder's title,
 * which lets TreeNodeCollection.Find locate the node by title in AgtComboBoxTree. A top-level flag
 * marks nodes that ClearPrevSubdirNodes must never remove.
 */
using System.Windows.Forms;
using Shell32;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    class AgtTreeNode : TreeNode
    {
        string m_placeName;
        Folder m_folder;
        int m_placeID;
        bool m_bTopLevel;

        /// <summary>
        /// An empty node: no folder, a place id of -1 and not top level.
        /// </summary>
        public AgtTreeNode()
        {
            m_folder = null;
            m_placeName = null;
            m_placeID = -1;
            m_bTopLevel = false;
        }

        /// <summary>
        /// Text is only the displayed caption; Name and PlaceName both come from folder.Title, so
        /// lookups by key depend on the title, not on Text.
        /// </summary>
        public AgtTreeNode(string Text, int placeID, Folder folder, bool isTopLevel)
            : base(Text)
        {
            m_placeName = folder.Title;
            Name = folder.Title;
            m_folder = folder;
            m_placeID = placeID;
            m_bTopLevel = isTopLevel;
        }
        public Folder Folder
        {
            get
            {
                return m_folder;
            }
            set
            {
                m_folder = value;
            }
        }
        public string PlaceName
        {
            get
            {
                return m_placeName;
            }
            set
            {
                m_placeName = value;
            }
        }
        public int PlaceID
        {
            get
            {
                return m_placeID;
            }
            set
            {
                m_placeID = value;
            }
        }
        /// <summary>
        /// When true, AgtComboBoxTree.ClearPrevSubdirNodes skips this node even if its name
        /// matches.
        /// </summary>
        public bool IsTopLevel
        {
            get
            {
                return m_bTopLevel;
            }
            set
            {
                m_bTopLevel = value;
            }
        }
    }
}
