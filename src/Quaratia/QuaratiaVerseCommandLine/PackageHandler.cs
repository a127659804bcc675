/*
 * Handles command-line actions for platform resource packages and reads and writes their resource
 * entries. ExecuteCommandLine dispatches on the first argument, initializes the application
 * context where the case requires it, and passes the remaining arguments to the matching package
 * routine. It reports whether it recognized the action. The private helpers serialize a single
 * resource into a store and load a resource dictionary back. ExportResources writes each stream
 * resource to its own file and keeps every target path inside the export directory.
 */
using Quaratia.IOHelper.Serializers;
using System;
using System.Collections.Generic;
using System.IO;


namespace Quaratia.QuaratiaVerseCommandLine
{
    public partial class PackageHandler
    {
        private static string s_firstResourceName = "";
        private static string s_secondResourceName = "";
        private static string s_thirdResourceName = "";

        /// <summary>
        /// Runs before any static member is used, so command-line mode is already on when any
        /// action executes.
        /// </summary>
        static PackageHandler()
        {
            CommandLineSettings.IsCommandLineMode = true;
        }

        /// <summary>
        /// The argument must be a string directory path; the check runs as one named step inside a
        /// task run.
        /// </summary>
        public static void CheckPlatformResourcePackage(object sourceDir)
        {
            string directory = (string)sourceDir;
            TaskRunner.Run("", () => TaskRunner.RunStep("CheckPlatformResourcePackage", () => CheckPackageDirectory(directory)));
        }

        /// <summary>
        /// Returns true for every recognized action, even one that only prints a missing-argument
        /// message, and false otherwise; an empty array gives a null action, which no case matches.
        /// </summary>
        public static bool ExecuteCommandLine(object parameters, Action beforeExecute = null)
        {
            var args = (object[])parameters;
            var action = args.Length != 0 ? (string)args[0] : null;

            switch (action)
            {
                case "CheckPlatformResourcePackage":
                    beforeExecute?.Invoke();
                    ApplicationContext.Instance.Initialize();
                    CheckPlatformResourcePackage(args[1]);
                    return true;
                case "MakePlatformResourcePackage":
                    beforeExecute?.Invoke();
                    ApplicationContext.Instance.Initialize();
                    string pkgName = (string)args[1];
                    string directory = (string)args[2];
                    MakePlatformResourcePackage(pkgName, directory);
                    Console.Out.WriteLine(action + ", " + pkgName + ", " + directory);
                    Console.Out.WriteLine(action + @"success");
                    return true;
                // Unlike the other cases, this one skips beforeExecute and logs an initialization
                // failure instead of throwing it.
                case "":
                    try
                    {
                        ApplicationContext.Instance.Initialize();
                        LibraryManager.Initialize();
                        TemplateManager.Initialize();
                        CacheManager.Update(true, out bool updated);
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.Log(ex);
                    }
                    return true;
                case "DecompilePlatformResourcePackage":
                    beforeExecute?.Invoke();
                    // Needs both a source file and a target directory after the action name; with
                    // fewer it prints a message and still reports the action as handled.
                    if (args.Length < 3)
                    {
                        Console.Out.WriteLine(@"无参数");
                        return true;
                    }
                    var sourceFile = (string)args[1];
                    var sourceDir = (string)args[2];
                    ResourcePackageDecompiler.DecompilePlatformResourcePackage(sourceFile, sourceDir, true);
                    Console.Out.WriteLine(action + ", " + sourceFile + ", " + sourceDir );
                    Console.Out.WriteLine(action + @"success");
                    return true;
                default:
                    break;
            }

            return false;
        }

        private static void SaveResource(string name, object resource, ResourceStore targetStore)
        {
            ResourceEntryStream stream = targetStore.CreateEntry(name, null);
            ResourceSerializer.Save(resource, stream, SerializerSettings.CreateDefault());
            stream.Close();
        }

        private static PackageResourceDictionary LoadResources(string name, ResourceStore multiStore)
        {
            return (PackageResourceDictionary)ResourceSerializer.Load(multiStore.OpenEntry(name), 96d, false);
        }

        /// <summary>
        /// A null key gives a file named only by the extension; each value must be a
        /// StreamResource, or the cast throws.
        /// </summary>
        internal static void ExportResources(PackageResourceDictionary resources, string directory, string extension)
        {
            foreach (KeyValuePair<ResourceKey, ResourceValue> entry in resources)
            {
                FileStream file = File.Create(ResolveExportPath(directory, entry.Key?.ToString() + extension));
                Stream data = ((StreamResource)entry.Value).Data;
                data.CopyTo(file);
                data.Close();
                file.Close();
            }
        }

        /// <summary>
        /// The separator-terminated prefix keeps sibling folders out. With base C:\out the prefix
        /// is C:\out\, so a name like ..\out2\x resolves to C:\out2\x, fails the check and throws.
        /// The name a.png resolves to C:\out\a.png and is returned.
        /// </summary>
        private static string ResolveExportPath(string directory, string fileName)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            string prefix = (baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) || baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString())) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("Resource name '" + fileName + "' does not resolve to a file inside the export directory.");
            }
            return fullPath;
        }
    }
}
