// Stand-in for the capture host's type library: the interfaces, enums and types that the
// add-on (COutput) implements and calls, with only the members it uses. The real library comes
// with the capture host, which is not available here.
namespace SNAGITLib
{
    public enum componentInitializeType
    {
        componentInitializeNormal = 0
    }

    public enum componentTerminateType
    {
        componentTerminateNormal = 0
    }

    public enum snagImageFileType
    {
        snagImageFileTypePng = 0,
        snagImageFileTypeJpeg = 1,
        snagImageFileTypeBmp = 2,
        snagImageFileTypeGif = 3,
        snagImageFileTypeTiff = 4
    }

    public interface IComponent
    {
    }

    public interface IComponentInitialize
    {
        void InitializeComponent(object obj, IComponent component, componentInitializeType type);
    }

    public interface IComponentTerminate
    {
        void TerminateComponent(componentTerminateType termType);
    }

    public interface IOutput
    {
        void Output();
    }

    public interface IOutputMenu
    {
        string GetOutputMenuData();
        void SelectOutputMenuItem(string id);
    }

    public interface IPackageOptionsUI
    {
        void ShowPackageOptionsUI();
    }

    public interface IComponentCategoryPreferences
    {
        void ComponentID(out string id);
        void PackageDir(out string dir);
        void PreferencesDir(out string dir);
        void PreferencesRegKey(out string key);
    }

    public interface SnagItOutputPreferences : IComponentCategoryPreferences
    {
    }

    public interface IComponentWantsCategoryPreferences
    {
        void SetComponentCategoryPreferences(SnagItOutputPreferences prefs);
    }

    public interface ISnagItDocument
    {
    }

    public interface ISnagItImageDocument : ISnagItDocument
    {
    }

    public interface ISnagItImageFileTypeOptions
    {
    }

    public interface ISnagItImageDocumentSave
    {
        void SaveToFile(ref string path, snagImageFileType fileType, ISnagItImageFileTypeOptions options);
    }

    public interface ISnagItOutputOptions
    {
    }

    public interface ISnagItOutputImageOptions : ISnagItOutputOptions
    {
        snagImageFileType FileType { get; }
        ISnagItImageFileTypeOptions FileTypeOptions { get; }
    }

    public interface ISnagIt
    {
        int TopLevelHWnd { get; }
        ISnagItDocument SelectedDocument { get; }
        ISnagItOutputOptions CurrentOutputOptions { get; }
    }
}
