/*
 * Mirrors a template folder from the install directory into two per-user application-data folders,
 * "Original" and "Start", then opens the .xlsm workbook in "Start" and shuts down. The install
 * directory comes from the 64-bit local-machine registry. "Original" is the reference copy: if it
 * is missing, both folders are copied in without asking. If it differs from the install directory,
 * the user chooses whether "Start" is backed up before both are replaced. Any exception is shown
 * in a message box and ends the application.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using GalleNor.Properties;

namespace GalleNor {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// All work happens only when the parsed arguments set StartAlvavexInvoice; otherwise this
        /// handler does nothing and does not shut down.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e) {
            try {
                Parameters parameters = new Parameters(e.Args);
                if (parameters.StartAlvavexInvoice) {
                    string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    string invoicePath = Path.Combine(GetInstallDir(), "ALVAVEX InvoicE");
                    string alvavexDataPath = Path.Combine(appDataPath, "ALVAVEX software GmbH\\ALVAVEX invoicE");
                    string alvavexOriginalPath = Path.Combine(alvavexDataPath, "Original");
                    string alvavexStartPath = Path.Combine(alvavexDataPath, "Start");
                    bool doCopy = false;
                    bool doBackup = false;
                    bool doDelete = false;
                    // A missing "Original" folder counts as a first run, so the folders are copied
                    // with no backup and no question.
                    if (!Directory.Exists(alvavexOriginalPath)) {
                        doCopy = true;
                    }

                    // The comparison runs only when "Original" exists. A mismatch means the
                    // installed template changed, so the user's "Start" contents would be
                    // overwritten.
                    if (!doCopy && !FileUtils.CompareDirectories(invoicePath, alvavexOriginalPath)) {
                        doBackup = true;
                        doCopy = true;
                    }

                    if (doBackup) {
                        // Cancel leaves all files untouched. No deletes and recopies without a
                        // backup. Yes backs up "Start", then deletes and recopies.
                        var res = MessageBox.Show(GalleNor.Properties.Resources.questionBackup, "ALVAVEX incoicE", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                        if (res == MessageBoxResult.Cancel) {
                            Current.Shutdown();
                            return;                            
                        }
                        else if(res == MessageBoxResult.No) {
                            doDelete = true;
                            doBackup = false;
                        }
                        else {
                            doDelete = true;
                        }
                    }
                    // Stays null unless a backup was made; it later decides whether the user is
                    // offered the backup folder.
                    string backupName = null;
                    // The backup is taken before deletion so the user's "Start" files survive the
                    // refresh.
                    if(doBackup) {
                        backupName = FileUtils.GetNewBackupDirectory(alvavexDataPath);
                        FileUtils.CopyDirectory(alvavexStartPath,backupName);
                    }
                    // Deleting before copying keeps files that no longer exist in the install
                    // directory from lingering.
                    if(doDelete) {
                        FileUtils.DeleteDirectory(alvavexOriginalPath);
                        FileUtils.DeleteDirectory(alvavexStartPath);
                    }

                    if (doCopy) {
                        FileUtils.CopyDirectory(invoicePath ,alvavexOriginalPath);
                        FileUtils.CopyDirectory(invoicePath ,alvavexStartPath);
                    }

                    if (!string.IsNullOrEmpty(backupName)) {
                        var res = MessageBox.Show(String.Format(GalleNor.Properties.Resources.questionShowBackup, backupName) , "ALVAVEX incoicE", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (res == MessageBoxResult.Yes) {
                            // Hands the backup folder path to the shell to open it.
                            Process.Start(backupName);
                        }
                    }
                    // When no workbook exists, GetExcelSheet reports the error and requests
                    // shutdown itself, then returns empty, so the launch is skipped.
                    string excelSheetFilename = GetExcelSheet(alvavexStartPath);

                    if (!string.IsNullOrEmpty(excelSheetFilename)) {
                        startAlvavexInvoice(alvavexStartPath, excelSheetFilename);
                    }
                    Current.Shutdown();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(String.Format(GalleNor.Properties.Resources.generalError,ex.Message), "ALVAVEX incoicE", MessageBoxButton.OK, MessageBoxImage.Hand);
                Current.Shutdown();
            }
        }

        private void startAlvavexInvoice(string path, string filename) {
            // The workbook runs as a separate process opened by its file association, so this
            // application can shut down right after.
            Process.Start(path + "\\" + filename , "");
        }

        private string GetExcelSheet(string path) {
            string excelFilename = FileUtils.GetFilenameWithExtension(path, ".xlsm");
            if (string.IsNullOrEmpty(excelFilename)) {
                MessageBox.Show("no excel sheet found", "error", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Shutdown does not end this method; the empty result is still returned to the
                // caller.
                Current.Shutdown();
            }
            return excelFilename;
        }

        private string GetInstallDir() {
            string installDir = null;
            try {
                // The 64-bit registry view is read even when this process runs as 32-bit.
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey openPdfBrewerKey = key.OpenSubKey("SOFTWARE\\ALVAVEX software GmbH\\ALVAVEX pdf brewer")) {
                    // A missing key or value leaves the result null. Path.Combine then throws, and
                    // the startup handler reports that error.
                    if (openPdfBrewerKey != null) {
                        object installDirObject = openPdfBrewerKey.GetValue("InstallDir");
                        if (installDirObject != null) {
                            installDir = installDirObject.ToString();
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return installDir;
        }
    }
}
