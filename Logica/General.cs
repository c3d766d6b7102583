/*
 * Writes and reads text files by name inside the current user's Documents folder. A write replaces
 * any existing file, and a read that finds no file returns a fixed default string.
 */
using System;
using System.IO;

namespace Logica
{
    public class General
    {
        /// <summary>
        /// Resolved once, when the class is first used; every file name given to either method is
        /// combined with this folder.
        /// </summary>
        private static string DEFAULTPATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public static void escribirArchivo(string archivo, String dato)
        {

            string path = Path.Combine(DEFAULTPATH, archivo);
            //Verificando para borrar archivo anterior
            if (File.Exists(path))
            {
                File.Delete(path); // El archivo debe estar cerrado sino genera excepciones
            }
            File.WriteAllText(path, dato);
        }
        public static String leerArchivo(string archivo)
        {
            string path = Path.Combine(DEFAULTPATH, archivo);
            if (!File.Exists(path))
            {
                return "0000000000";
            }
            return File.ReadAllText(path);

        }
    }
}
