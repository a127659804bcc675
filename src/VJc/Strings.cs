using hVv;

namespace VJc
{
  /// <summary>
  /// The program's named text resources, under the name the files that look here know them by. Their texts are
  /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
  /// resource shows its key.
  /// </summary>
  public static class Strings
  {
    public static string FileType_FilesLibrary => VV2.DT1g(nameof(FileType_FilesLibrary));
    public static string FileType_Folder => VV2.DT1g(nameof(FileType_Folder));
    public static string FileType_Project => VV2.DT1g(nameof(FileType_Project));
    public static string FileType_StickyIcon => VV2.DT1g(nameof(FileType_StickyIcon));
    public static string FileType_StickyIconLibrary => VV2.DT1g(nameof(FileType_StickyIconLibrary));
    public static string LocalFileProvider_UseDefaultFilesLibrary => VV2.DT1g(nameof(LocalFileProvider_UseDefaultFilesLibrary));
    public static string LocalFileProvider_UseDefaultRibbonIconLibrary => VV2.DT1g(nameof(LocalFileProvider_UseDefaultRibbonIconLibrary));
    public static string LocalFileProvider_UseDefaultRibbonWidgetLibrary => VV2.DT1g(nameof(LocalFileProvider_UseDefaultRibbonWidgetLibrary));
    public static string OrganizeSitemap_PrimaryFolderName => VV2.DT1g(nameof(OrganizeSitemap_PrimaryFolderName));
    public static string Package_Files_Project => VV2.DT1g(nameof(Package_Files_Project));
    public static string Package_Library_Project => VV2.DT1g(nameof(Package_Library_Project));
    public static string Package_RibbonWidgets_Project => VV2.DT1g(nameof(Package_RibbonWidgets_Project));
    public static string Package_StickyIcons_Project => VV2.DT1g(nameof(Package_StickyIcons_Project));
  }
}
