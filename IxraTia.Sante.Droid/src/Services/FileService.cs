/*
 * Saves a downloaded zip of card images to app data, then unpacks chosen entries into a CarteTP
 * folder under new names built from a certificate id and a group index. DownloadTPCard must run
 * before DeZipFile, because DeZipFile opens the fixed path CarteTP.zip that DownloadTPCard writes.
 * On failure both methods set Constants.Exception and Constants.Status, log the exception and
 * return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.Services.Interfaces;
using Java.IO;
using IxraTia.Sante.Models;
using Java.Util.Zip;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileService))]

namespace IxraTia.Sante.Droid.Services
{
    public class FileService : IxraTia.Sante.Services.Interfaces.IFileService
    {
        /// <summary>
        /// The download tp card.
        /// </summary>
        /// <param name="bytes">
        /// The bytes.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<bool> DownloadTPCard(byte[] bytes)
        {
            try
            {
                // Writes to a fixed name, so a new download replaces the previous archive.
                await System.IO.File.WriteAllBytesAsync(System.IO.Path.Combine(FileSystem.AppDataDirectory, "CarteTP.zip"), bytes).ConfigureAwait(false);

                return true;
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                DependencyService.Get<ILoggerService>().Error(null, ex);
                return false;
            }
        }
        
        /// <summary>
        /// The de zip file.
        /// </summary>
        /// <param name="certificateId">
        /// The certificate id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<string> DeZipFile(string certificateId)
        {
            try
            {
                List<string> newImagesFilesName = new List<string>();
                string zName;
                ZipEntry zipEntry;
                byte[] buffer = new byte[1024];
                int length;
                Java.IO.File cartePath = new Java.IO.File(System.IO.Path.Combine(FileSystem.AppDataDirectory, "CarteTP"));
                if (!cartePath.Exists())
                {
                    cartePath.Mkdir();
                }
                
                // rectoNumber and iteration set the tags the next group of three must match: group
                // 1 wants recto1, verso2 and datamatrix3, then group 2 wants recto4, verso5 and
                // datamatrix6.
                int rectoNumber = 1;
                int iteration = 1;
                using (ZipInputStream zis = new ZipInputStream(new FileStream(System.IO.Path.Combine(FileSystem.AppDataDirectory, "CarteTP.zip"),
                                                                              mode: FileMode.Open, access: FileAccess.ReadWrite, share: FileShare.None)))
                {
                    while ((zipEntry = zis.NextEntry) != null)
                    {
                        zName = zipEntry.Name;
                        string extension = System.IO.Path.GetExtension(zName);
                        // The tag is the lowercased text after the last underscore and before the
                        // first dot, so "Carte_Recto1.png" gives "recto1".
                        string entryTag = zName?.ToLower().Split('_').Last()?.Split('.').First() ?? "";
                        if (entryTag == $"recto{rectoNumber}")
                        {
                            zName = $"CarteTiersPayant_recto_{certificateId}_{iteration}{extension}";
                        }
                        else if (entryTag == $"verso{1 + rectoNumber}")
                        {
                            zName = $"CarteTiersPayant_verso_{certificateId}_{iteration}{extension}";
                        }
                        else if (entryTag == $"datamatrix{2 + rectoNumber}")
                        {
                            zName = $"CarteTiersPayant_datamatrix_{certificateId}_{iteration}{extension}";
                        }

                        // An entry keeps its own name only when no tag matched; such entries are
                        // not extracted, and NextEntry moves past their data.
                        if (zName != zipEntry.Name)
                        {
                            newImagesFilesName.Add(System.IO.Path.Combine(FileSystem.AppDataDirectory, "CarteTP", zName));
                            Java.IO.File currentFile = new Java.IO.File(System.IO.Path.Combine(FileSystem.AppDataDirectory, "CarteTP", zName));

                            // Creates or truncates the file before the Java stream writes into it.
                            System.IO.File.Create(currentFile.AbsolutePath).Dispose();
                            FileOutputStream fos = new FileOutputStream(currentFile.AbsolutePath);
                            //DeZip
                            while ((length = zis.Read(buffer)) != -1)
                            {
                                // Read returns -1 at the end of the current entry, not of the
                                // archive, so only this entry's bytes are copied.
                                fos.Write(buffer, 0, length);
                            }

                            fos.Close();
                            fos.Dispose();
                            zis.CloseEntry();

                            // Counts renamed files, not matched tags: after recto1, verso2 and
                            // datamatrix3 the count is 3, so rectoNumber becomes 4 and iteration
                            // becomes 2.
                            if (newImagesFilesName.Count % 3 == 0)
                            {
                                rectoNumber += 3;
                                iteration++;
                            }
                        }
                    }
                    
                    zis.Close();
                }

                return newImagesFilesName.ToList();
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                DependencyService.Get<ILoggerService>().Error(null, ex);
                // Null, not an empty list, tells the caller that extraction failed.
                return null;
            }
        }
    }
}
