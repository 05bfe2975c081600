using System;
using System.Runtime.InteropServices;
using SNAGITLib;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;



namespace TeamSystemOutput
{
	/// <summary>
	/// The GUID is the COM class identity the host uses to create this add-on; changing it breaks
	/// the existing registration.
	/// </summary>
	[Guid("E9C43434-63FC-4e1e-8989-B17982106482")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class COutput : MarshalByRefObject, IComponentInitialize, IComponentTerminate, IOutput, IOutputMenu, IPackageOptionsUI, IComponentWantsCategoryPreferences
	{
		ISnagIt m_pSnagIt;
		IntPtr m_HWND;
		string m_dirPackage = "";
		string m_dirPrefs = "";
		string m_teamSystemVersion = "";
		object m_teamSystemObject;
		Type m_teamSystemType;


		#region implementation 
		//---------------------------------------------------------------------
		private bool ChoiceNew()
		{
			// The loaded class is called by name through reflection, so these member names must
			// match its public members exactly.
			String saveFileName = (String)m_teamSystemType.InvokeMember("ChoiceNew", BindingFlags.InvokeMethod,
				null, m_teamSystemObject, null);
			// An empty name from ChoiceNew means no work item is to be created, so nothing is
			// saved and false is returned.
			if (saveFileName != "")
			{
				ImageSetup(saveFileName);
				return (bool)(m_teamSystemType.InvokeMember("HandleNew", BindingFlags.InvokeMethod,
					null, m_teamSystemObject, null));
			}
			return false;
		}
		//---------------------------------------------------------------------
		private void ChoiceUpdate()
		{
			String saveFileName = (String)m_teamSystemType.InvokeMember("ChoiceUpdate", BindingFlags.InvokeMethod,
				null, m_teamSystemObject, null);
			// As in ChoiceNew, an empty name (or null from TeamSystemControl2012) means nothing is to
			// be attached, so the image is neither saved nor the edit form shown.
			if (!String.IsNullOrEmpty(saveFileName))
			{
				ImageSetup(saveFileName);
				m_teamSystemType.InvokeMember("ShowEdit", BindingFlags.InvokeMethod,
					null, m_teamSystemObject, new object[] {false});
			}
		}
		//---------------------------------------------------------------------
		private void ChoiceOptions()
		{
			m_teamSystemType.InvokeMember("Options", BindingFlags.InvokeMethod,
				null, m_teamSystemObject, new object[] {m_dirPackage});
		}
		//---------------------------------------------------------------------
		private void ChoiceHelp()
		{
			IntPtr hwnd =  (IntPtr) m_pSnagIt.TopLevelHWnd;
			// The returned window handle is kept so TerminateComponent can destroy the help window
			// when the add-on shuts down.
			m_HWND = HtmlHelp(hwnd, m_dirPackage + "\\SnagIt_Team_System_10.chm",0x0000, 0);
		}
		//---------------------------------------------------------------------
		private void ImageSetup(string fileName)
		{
			ISnagItDocument doc = m_pSnagIt.SelectedDocument;
			ISnagItOutputOptions outputOptions= m_pSnagIt.CurrentOutputOptions;

			ISnagItImageDocument imgDoc;
			ISnagItOutputImageOptions outputImageOptions;
			imgDoc = doc as ISnagItImageDocument;
			outputImageOptions = outputOptions as ISnagItOutputImageOptions;

			// first get the options
			snagImageFileType fileType;
			ISnagItImageFileTypeOptions fileTypeOptions = null;

			// Reusing the user's current output file type and its options keeps the attachment in
			// the same format as a normal save.
			fileType = outputImageOptions.FileType;
			fileTypeOptions = outputImageOptions.FileTypeOptions;

			// save the image to the temp folder with the current output options
			ISnagItImageDocumentSave imgDocSave;
			imgDocSave = imgDoc as ISnagItImageDocumentSave;
			string filePath = Path.GetTempPath();
			// GetTempPath returns a path ending in a separator, so the file name is appended
			// directly.
			string newFile = filePath + fileName;
			// SaveToFile takes the path by reference, so newFile is passed on after the call
			// rather than the path built above.
			imgDocSave.SaveToFile(ref newFile, fileType, fileTypeOptions);

			// pass the saved file on as the attachment
			m_teamSystemType.InvokeMember("AttachmentPath", BindingFlags.SetProperty,
				null, m_teamSystemObject, new object[] {newFile});
		}
		#endregion

		#region interface (exposed) methods
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public void InitializeComponent(Object obj,
			IComponent component,
			componentInitializeType type)
		{
			m_pSnagIt = obj as ISnagIt;

			RegistryKey os2012 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\11.0\InstalledProducts\Team Explorer");
			if (os2012 != null)
			{
				m_teamSystemVersion = "TeamSystemControl2012";
			}
			RegistryKey os2008 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\9.0\InstalledProducts\Team Explorer");
			if (os2008 != null  &&  m_teamSystemVersion == "")
			{
				m_teamSystemVersion = "TeamSystemControl2008";
			}
			RegistryKey os2005 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\8.0\InstalledProducts\Team Explorer");
			if (os2005 != null  &&  m_teamSystemVersion == "")
			{
				m_teamSystemVersion = "TeamSystemControl2008";
			}
			if (m_teamSystemVersion == "")
			{
				MessageBox.Show("You do not have Team System installed on your system.");
			}
		}
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public void TerminateComponent(componentTerminateType termType)
		{
			// m_HWND is only set after Help has been chosen; otherwise it is the zero handle.
			DestroyWindow(m_HWND);
		}
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public void ShowPackageOptionsUI()
		{
			// Nothing was loaded when no Team System was found; the user has been told so.
			if (m_teamSystemType == null)
			{
				return;
			}
			ChoiceOptions();
		}
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public string GetOutputMenuData()
		{
			const string strNew = "New Work Item";
			const string strUpdate = "Update Work Item";
			const string strOpt = "Options";
			const string strHelp = "Help";
			
			// The ids here must match the cases in SelectOutputMenuItem.
			return "<menu> "
				+ "<menuitem label=\"" + strNew + "\" id=\"0\" icon=\"OutputTeamSystem.ico\" />" 
				+ "<menuseparator /> "
				+ "<menuitem label=\"" + strUpdate + "\" id=\"1\" />"
				+ "<menuseparator /> "
				+ "<menuitem label=\"" + strOpt + "\" id=\"2\" />"
				+ "<menuseparator /> "
				+ "<menuitem label=\"" + strHelp + "\" id=\"3\" />"
				+ "</menu>";
		}
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public void SelectOutputMenuItem(string id)
		{
			// Nothing was loaded when no Team System was found; the user has been told so.
			if (m_teamSystemType == null)
			{
				return;
			}
			// update the settings stored in the DLLs XML.
			// This ensures that changes made in one capture
			// are send to attachment.  (Snagit norm is to not 
			// update settings until the end of capture.)
			m_teamSystemType.InvokeMember("ReadXML", BindingFlags.InvokeMethod,
				null, m_teamSystemObject, null);

			// Unknown ids are ignored; the settings have still been reread above.
			switch (id)
			{
				case "0": ChoiceNew(); break;
				case "1": ChoiceUpdate(); break;
				case "2": ChoiceOptions(); break;
				case "3": ChoiceHelp(); break;
				default: break;
			}
		}
		//---------------------------------------------------------------------
		[ComVisible(true)]
		public void Output()
		{
			// Nothing was loaded when no Team System was found; the user has been told so.
			if (m_teamSystemType == null)
			{
				return;
			}
			// update the settings stored in the DLLs XML.
			// This ensures that changes made in one capture
			// are send to attachment.  (Snagit norm is to not 
			// update settings until the end of capture.)
			m_teamSystemType.InvokeMember("ReadXML", BindingFlags.InvokeMethod,
				null, m_teamSystemObject, null);

			// default action is "New"
			ChoiceNew();
		}
		//---------------------------------------------------------------------
		// called when component preferences are intialized
		[ComVisible(true)]
		public void SetComponentCategoryPreferences(SnagItOutputPreferences prefs)
		{
			string compID;

			((IComponentCategoryPreferences)prefs).ComponentID(out compID);
			((IComponentCategoryPreferences)prefs).PackageDir(out m_dirPackage);
			((IComponentCategoryPreferences)prefs).PreferencesDir(out m_dirPrefs);
			string strRegKeyPath;
			((IComponentCategoryPreferences)prefs).PreferencesRegKey(out strRegKeyPath);
			((IComponentCategoryPreferences)prefs).PackageDir(out m_dirPackage);
			((IComponentCategoryPreferences)prefs).PreferencesDir(out m_dirPrefs);

			// Load the calling DLL

			Assembly dll;
			// When no version was detected in InitializeComponent, nothing is loaded and
			// m_teamSystemType stays null; the menu actions then do nothing.
			if (m_teamSystemVersion != "")
			{
				// The package directory must already end in a path separator, since the file name
				// is appended directly, e.g. a directory ending in "\\" plus
				// "TeamSystemControl2008" plus ".dll".
				dll = Assembly.LoadFile(m_dirPackage + m_teamSystemVersion + ".dll");
				m_teamSystemType = dll.GetType("TeamSystemOutput." + m_teamSystemVersion);
				m_teamSystemObject = Activator.CreateInstance(m_teamSystemType);

				m_teamSystemType.InvokeMember("SettingsXmlPath", System.Reflection.BindingFlags.SetProperty,
					null, m_teamSystemObject, new object[] {m_dirPrefs});
			}
		}
		#endregion


		#region unmanaged
		[DllImport("user32.dll")]
		extern static bool DestroyWindow(IntPtr hWnd);

		[DllImport("hhctrl.ocx", SetLastError = true)]
		private extern static IntPtr HtmlHelp(IntPtr hWndCaller, string helpFile, uint command, int data);
		#endregion 
	}
}
