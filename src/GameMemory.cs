/*
 * Caches one BitmapImage per picture key (the four suit names and FaceDown), backed by bitmap
 * files in isolated storage. The static constructor creates the storage folders, maps each key to
 * a path and creates an empty image per key. It then tries to fill each image from its file. Cards
 * read the shared instances through GetBmp. SaveBmp only writes a file, and the cached image
 * changes only on a later LoadBmp for the same key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Solitarie
{
    public class GameMemory
    {
        private static List<string> types;
        private static Dictionary<string, string> paths;
        private static Dictionary<string, BitmapImage> BmpDictionary;

        /// <summary>
        /// Runs once, before any member is first used. A failed load leaves that key with an empty
        /// image rather than throwing.
        /// </summary>
        static GameMemory()
        {
            try
            {
                CreateDirectory();
            }
            catch (Exception)
            { }

            types = new List<string>();
            types.Add("Clubs");
            types.Add("Diamonds");
            types.Add("Spades");
            types.Add("Hearts");
            types.Add("FaceDown");

            paths = new Dictionary<string, string>();
            paths.Add("Clubs", "Solitarie//Bmp//Clubs.bmp");
            paths.Add("Diamonds", "Solitarie//Bmp//Diamonds.bmp");
            paths.Add("Spades", "Solitarie//Bmp//Spades.bmp");
            paths.Add("Hearts", "Solitarie//Bmp//Hearts.bmp");
            paths.Add("FaceDown", "Solitarie//Bmp//FaceDown.bmp");

            BmpDictionary = new Dictionary<string, BitmapImage>();
            foreach (string type in types)
            {
                // All images exist before any load, so LoadBmp fills them in place and GetBmp
                // finds every listed key.
                BmpDictionary.Add(type, new BitmapImage());
            }

            foreach (string type in types)
            {
                LoadBmp(type);
            }
        }

        public static void CreateDirectory()
        {
            try
            {
                // The parent folder is created before its Bmp subfolder; failures are ignored.
                using (IsolatedStorageFile MyFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    MyFile.CreateDirectory("Solitarie");
                    string sBmpPath = System.IO.Path.Combine("Solitarie", "Bmp");
                    MyFile.CreateDirectory(sBmpPath);
                }
            }
            catch (Exception)
            { }
        }

        public static string GetSuitBmpPath(string sSuit)
        {
            // An unknown key throws KeyNotFoundException.
            return paths[sSuit];
        }

        public static BitmapImage GetBmp(string sSuit)
        {
            return BmpDictionary[sSuit];
        }

        public static bool LoadBmp(string sSuit)
        {
            try
            {
                using (IsolatedStorageFile MyFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream bmpStream = new IsolatedStorageFileStream(GetSuitBmpPath(sSuit), FileMode.Open, MyFile))
                    {
                        // Fills the cached instance rather than replacing it, so GetBmp keeps
                        // returning the same object.
                        GetBmp(sSuit).SetSource(bmpStream);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the write fails.
        /// </summary>
        public static bool SaveBmp(string sSuit, Stream stream)
        {
            try
            {
                using (IsolatedStorageFile MyFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    string sFile = GetSuitBmpPath(sSuit);
                    if (!MyFile.FileExists(sFile))
                    {
                        // The file is created and closed first because the stream below opens with
                        // FileMode.Open, which needs an existing file.
                        MyFile.CreateFile(sFile).Close();
                    }
                    try
                    {
                        using (IsolatedStorageFileStream MyFileStream = new IsolatedStorageFileStream(sFile, FileMode.Open, MyFile))
                        {
                            // Copies from the source stream's current position to its end.
                            stream.CopyTo(MyFileStream);
                        }
                    }
                    catch (IsolatedStorageException)
                    { return false; }
                }
            }
            catch (Exception)
            { return false; }

            return true;
        }
    }
}
