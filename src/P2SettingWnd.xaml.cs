/*
 * Lets the user choose a program path, either by typing or browsing for a file or by picking a
 * shortcut from a list built from the shared Start Menu Programs folder. The choice is handed back
 * through the SetP2ExecutePath delegate when OK is pressed. The constructor prefills the text box
 * from the static P2ExecutePath, applies localized captions from the embedded language XML, and
 * fills the combo box by walking the folder tree. The text box and the combo box act as two
 * sources: a non-empty text box wins, and choosing a list item clears the text box so the item's
 * Tag is used instead.
 */
using System;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using System.Globalization;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Controls;
using System.IO;

namespace WPFOSD
{
    /// <summary>
    /// P2SettingWnd.xaml 的互動邏輯
    /// </summary>
    /// 

    public partial class P2SettingWnd : Window
    {
        /// <summary>
        /// Must be assigned before OK is clicked, because that handler calls it.
        /// </summary>
        public P2SettingDelegateMethod SetP2ExecutePath;
        public delegate void P2SettingDelegateMethod(string P2ExecutePath);
        /// <summary>
        /// Static and read only in the constructor, so it must be assigned before the window is
        /// created for the text box to be prefilled.
        /// </summary>
        public static string P2ExecutePath;
        /// <summary>
        /// Separator used by ProcessFile to take the last segment of a backslash-separated path.
        /// </summary>
        char[] SplitChar = { '\\' };

        public P2SettingWnd()
        {
            InitializeComponent();
            Path_TextBox.Text = P2ExecutePath;
            Close_Button.Source = GetImageSource("WPFOSD", "Images", "close.png");

            //load language data xml file.
            loadCurrentXMLFile(Properties.Resources.SCM_Language);

            AddFilePathToCombobox();
        }

        private BitmapImage GetImageSource(string appName, string imageFolder, string imageName)
        {
            // Builds a relative URI such as /WPFOSD;component/Images/close.png, which refers to a
            // resource compiled into the named assembly.
            Uri uri = new Uri(string.Format("/{0};component/{1}/{2}", appName, imageFolder, imageName), UriKind.Relative);
            return new BitmapImage(uri);
        }

        private void Browse_Botton_Click(object sender, RoutedEventArgs e)
        {
                OpenFileDialog DialogBox1 = new OpenFileDialog();
                // With link dereferencing off, picking a .lnk shortcut returns the shortcut's own
                // path rather than its target, matching the kind of path stored in the combo box
                // Tags.
                DialogBox1.DereferenceLinks = false;
                DialogBox1.InitialDirectory = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs";
                bool? result = DialogBox1.ShowDialog();

                if (result == true)
                {
                    Path_TextBox.Text = DialogBox1.FileName;
                }
        }

        private void Close_Button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Priority is the typed path, then the Tag of the selected list item, then an
                // empty string. Any exception thrown here, for example when no list item is
                // selected and the cast yields null, is caught and the window closes anyway.
                if (Path_TextBox.Text != "")
                    SetP2ExecutePath(Path_TextBox.Text);
                else if (((Label)cbBox_ListOfSMProgramFiles.SelectedItem).Tag.ToString() != "")
                    SetP2ExecutePath(((Label)cbBox_ListOfSMProgramFiles.SelectedItem).Tag.ToString());
                else
                    SetP2ExecutePath("");
                this.Close();
            }
            catch
            {
                this.Close();
            }
        }

        private void Remove_Botton_Click(object sender, RoutedEventArgs e)
        {
            Path_TextBox.Text = "";
            // Index 0 is the blank entry added first by AddFilePathToCombobox, whose empty Tag
            // makes OK pass an empty path.
            cbBox_ListOfSMProgramFiles.SelectedIndex = 0;
        }

        #region load xml file
        /// <summary>
        /// Chooses the languageItem id with the same chain as the graphics switch dialog: full
        /// culture name, first two letters, those letters doubled with a dash, then neutral.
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
            XmlNode languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_title");
            // The title gets " 2" appended. Every element below is read without a null check, so
            // the chosen language item needs all eight of them.
            lbl_title.Content = languageXmlNode.InnerText + " 2";

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_content");
            lbl_content.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_content1");
            lbl_content1.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//Browse_Botton");
            Browse_Botton.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//Remove_Botton");
            Remove_Botton.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//OK_Button");
            OK_Button.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//Cancel_Button");
            Cancel_Button.Content = languageXmlNode.InnerText;

            languageXmlNode = xmlDoc.SelectSingleNode("//root//languageList//languageItem[@id='" + strLang + "']//lbl_Quick_choose");
            lbl_Quick_choose.Content = languageXmlNode.InnerText;

            #endregion
        }
        #endregion

        private void AddFilePathToCombobox()
        {
            // Single-entry root list; the loop below only descends into an entry that exists as a
            // directory and not as a file.
            string[] arrayOfSMProgramFilesDirectory = new string[1];
            arrayOfSMProgramFilesDirectory[0] = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs";

            //first index
            Label lbl = new Label();
            // Blank first entry with empty Content and Tag, serving as the no-choice item.
            lbl.Content = "";
            lbl.Tag = "";
            cbBox_ListOfSMProgramFiles.Items.Add(lbl);

            foreach (string valueOfSMProgramFilesDirectory in arrayOfSMProgramFilesDirectory)
            {
                if (!File.Exists(valueOfSMProgramFilesDirectory) && Directory.Exists(valueOfSMProgramFilesDirectory))
                {
                    // The root itself is walked with processFiles false.
                    ProcessDirectory(valueOfSMProgramFilesDirectory, false);
                }
            }
        }

        // Process the files of the subdirectories of the directory passed in,
        // recursing on any directories that are found.
        public void ProcessDirectory(string targetDirectory, bool processFiles = false)
        {

            // Process the list of files found in the directory. 
            string[] fileEntries = Directory.GetFiles(targetDirectory);

            // Subdirectories are always recursed with processFiles true, so only the top call
            // skips its own files; for example Programs\Foo.lnk is skipped, while
            // Programs\Tools\Foo.lnk is added.
            if (processFiles)
            {
                foreach (string fileName in fileEntries)
                    ProcessFile(fileName);
            }


            // Recurse for the subdirectories 
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            foreach (string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory, true);
        }

        public void ProcessFile(string path)
        {
            string ext = System.IO.Path.GetExtension(path);
            // The extension comparison is case-sensitive, so only files ending exactly in .lnk are
            // listed.
            if (ext == ".lnk")
            {
                string[] values = path.Split(SplitChar);
                // The display name is the last path segment with every occurrence of the extension
                // removed, and shortcuts named Desktop are left out; for example
                // ...\Tools\Paint.lnk shows as Paint, with its full path as the Tag.
                if (values[values.Length - 1].Replace(ext, "") != "Desktop")
                {
                    Label lbl = new Label();
                    lbl.Content = values[values.Length - 1].Replace(ext, "");
                    lbl.Tag = path;
                    cbBox_ListOfSMProgramFiles.Items.Add(lbl);
                }
            }
        }

        private void cbBox_ListOfSMProgramFiles_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Clearing the text lets OK fall back to the selected item's Tag.
            Path_TextBox.Text = "";
        }
    }
}
