/*
 * Shows a confirm/cancel dialog whose title, body and button captions come from an embedded
 * language XML resource, applied when the window loads. The caller sets VGAType before the window
 * loads to choose which body text appears. The caller reads returnValue after the window closes to
 * learn whether OK was pressed. The language entry is picked from the current UI culture, falling
 * back step by step to a neutral entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Globalization;
using System;

namespace WPFOSD
{
    /// <summary>
    /// GraphicsSwitchWnd.xaml 的互動邏輯
    /// </summary>
    public partial class GraphicsSwitchWnd : Window
    {
        /// <summary>
        /// True only when the button named btn_OK closed the window; any other button sets it to
        /// false.
        /// </summary>
        public bool returnValue;
        /// <summary>
        /// Read in loadCurrentXMLFile during Loaded, so changing it after the window has loaded
        /// does not change the shown text; true selects lbl_gw_content_nv, false selects
        /// lbl_gw_content_intel.
        /// </summary>
        public bool VGAType = true;

        public GraphicsSwitchWnd()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            loadCurrentXMLFile(Properties.Resources.SCM_Language);
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (((Button)sender).Name == "btn_OK")
                returnValue = true;
            else
                returnValue = false;
            this.Close();
        }

        #region load xml file
        /// <summary>
        /// Resolves a languageItem id by trying, in order, the full lower-cased culture name, its
        /// first two letters, those letters doubled with a dash, and finally "neutral"; for example
        /// zh-TW tries zh-tw, zh, zh-zh, then neutral. Every text lookup below reuses the chosen
        /// id.
        /// </summary>
        private void loadCurrentXMLFile(string currentXml)
        {
            //get language 
            string strCurrentLanguage = CultureInfo.CurrentUICulture.Name.ToLower();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.InnerXml = currentXml;

            string strLang = strCurrentLanguage;

            string szXmlPath = "//root//languageList//languageItem[@id='" + strLang + "']";
            XmlNode languageNode = xmlDoc.SelectSingleNode(szXmlPath);

            if (languageNode == null)
            {
                //select root
                strLang = strCurrentLanguage.Substring(0, 2);

                szXmlPath = "//root//languageList//languageItem[@id='" + strLang + "']";
                languageNode = xmlDoc.SelectSingleNode(szXmlPath);

                if (languageNode == null)
                {
                    // select other country
                    strLang = strLang + "-" + strLang;

                    szXmlPath = "//root//languageList//languageItem[@id='" + strLang + "']";
                    languageNode = xmlDoc.SelectSingleNode(szXmlPath);

                    //fall back to neutral
                    if (languageNode == null)
                    {
                        strLang = "neutral";

                        szXmlPath = "//root//languageList//languageItem[@id='" + strLang + "']";
                        languageNode = xmlDoc.SelectSingleNode(szXmlPath);
                    }
                }
            }

            #region UI Setting
            // UI
            XmlNode languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_gw_title");
            // Each element is read without a null check, so the chosen language item needs
            // lbl_gw_title, the content element for the current VGAType, OK_Button and
            // Cancel_Button.
            lbl_gw_title.Content = languageXmlNode.InnerText;

            if (VGAType)
            {
                languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_gw_content_nv");
                lbl_gw_content.Content = languageXmlNode.InnerText;
            }
            else
            {
                languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_gw_content_intel");
                lbl_gw_content.Content = languageXmlNode.InnerText;
            }

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//OK_Button");
            btn_OK.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//Cancel_Button");
            btn_Cancel.Content = languageXmlNode.InnerText;
            #endregion
        }
        #endregion
    }
}
