/*
 * Puts a version-matched Interop.Domino.dll next to the running executable. The version comes from
 * readRegistry, which returns the data of the first value under
 * HKEY_CLASSES_ROOT\Lotus.NotesSession\CurVer. checkRgistry maps that value to a subfolder of
 * Assembly, falling back to Default, and copies the DLL from there. On any failure it prints the
 * message and sets exit code 1.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Reflection;

namespace LotusNotesInteropReader
{
    class Program
    {
        static public void Main(String[] args)
        {
            checkRgistry();
        }

        public static void checkRgistry()
        {
            try
            {
                String directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                String sourcePath = null;
                String destPath = directoryName + @"\Interop.Domino.dll";

                // The old copy is deleted first because File.Copy without an overwrite flag throws
                // when the destination exists. File.Delete does not throw if the file is missing.
                File.Delete(destPath);
                String registryValue = readRegistry();


                // A null from readRegistry matches no case and lands in default. For example,
                // "Lotus.NotesSession.7.0" copies Assembly\7.0\Interop.Domino.dll.
                switch (registryValue) {
                    case "Lotus.NotesSession.6.5":
                        sourcePath = directoryName + @"\Assembly\6.5\Interop.Domino.dll";
                        File.Copy(sourcePath, destPath);
                        break;
                    case "Lotus.NotesSession.6.53":
                        sourcePath = directoryName + @"\Assembly\6.53\Interop.Domino.dll";
                        File.Copy(sourcePath, destPath);
                        break;
                    case "Lotus.NotesSession.7.0":
                        sourcePath = directoryName + @"\Assembly\7.0\Interop.Domino.dll";
                        File.Copy(sourcePath, destPath);
                        break;
                    
                    default:
                        sourcePath = directoryName + @"\Assembly\Default\Interop.Domino.dll";
                        File.Copy(sourcePath, destPath);
                        break;
                }
                                
            }
            catch (Exception ex){
                Console.Error.WriteLine(ex.Message);
                // Main returns void, so this is how a calling script sees the failure.
                Environment.ExitCode = 1;
            }
        }

        public static String readRegistry()
        {
            String registryValue = null;

            String registryKey = @"Lotus.NotesSession\CurVer";
            try
            {
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(registryKey);

                // A missing key gives null rather than throwing, so the caller falls back to
                // Default.
                if (regKey == null)
                {
                    return registryValue;
                }

                String[] names = regKey.GetValueNames();
                // The loop breaks after one name, so only the first value is read. An empty key
                // leaves null.
                foreach (var name in names)
                {
                    registryValue = regKey.GetValue(name).ToString();
                    break;
                }
                regKey.Close();
            }
            catch (Exception)
            {
                
            }

            return registryValue;
        }
    }
}
