namespace Agilent.MSAcquisition.MelviVan
{
    /// <summary>
    /// Describes one wizard page: which assembly and class supply it, its name and title, its
    /// settings text and whether it is shown.
    /// </summary>
    internal class StudyWizardPageInfo
	{
	    internal string m_WizardPageName;   //Maps To IStudyWizardPage.m_WizardPageName 
	    internal string m_WizardPageTitle;  //Maps to IStudyWizardPage.m_WizardPageTitle
	    internal string m_WizardPageAssemlbyName;
	    internal string m_WizardPageClassName;
	    /// <summary>
	    /// Left null by the constructor, unlike the other strings, so readers must allow for a
	    /// missing value.
	    /// </summary>
	    internal string m_Settings;
	    internal bool m_Visible = true;   //Should Contain the value used to Set Visibility of IStudyWizardPage.m_WizardPageName;
	    #region  Constructor

	    /// <summary>
	    /// Starts every name field as an empty string and the page as visible, so a page with no
	    /// stored visibility is shown.
	    /// </summary>
	    internal StudyWizardPageInfo()
	    {
	        this.m_WizardPageName = string.Empty;
	        this.m_WizardPageTitle = string.Empty;
	        this.m_WizardPageAssemlbyName = string.Empty;
	        this.m_WizardPageClassName = string.Empty;
	        this.m_Visible = true;
	    }

	    #endregion
	}
}
