/*
 * The main window restores its saved screen position and saves it again on close, and its buttons
 * manage announcement packs in the Announcements folder under App.P2DocumentsPath. Adding a pack
 * extracts a chosen zip into that folder, then copies the pack's description block from its readme
 * into config.cfg, either replacing a matching PackN block or appending a new one. Removing a pack
 * deletes its PackN block, renumbers the blocks after it and deletes the pack folder. config.cfg
 * is parsed as JSON only to find pack indices, while edits work line by line on the raw text, so
 * each block must start on a line beginning with the quoted "PackN" and end on the next line
 * containing "}". The remaining buttons open CustomAnnouncementPackCreator for a new pack or for a
 * folder holding CustomAnnouncementPack.json.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Reflection;
using Path = System.IO.Path;

namespace Passenger2_Companion
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Read once per window from the file version resource of the running assembly's file.
        /// </summary>
        private readonly string BaseTitle = "Passenger2 Companion v" + System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        /// <summary>
        /// Static, so it is computed once from App.P2DocumentsPath when the type is first used.
        /// </summary>
        private static readonly string p2AnnouncementsPath = Path.Combine(App.P2DocumentsPath, "Announcements");
        
        public MainWindow()
        {
            InitializeComponent();

            this.Left = Passenger2_Companion.Properties.Settings.Default.MainWindowLeft;
            this.Top = Passenger2_Companion.Properties.Settings.Default.MainWindowTop;

            // A saved Left outside the horizontal span of the virtual screen, for example after a
            // monitor is removed, resets to 0 so the window opens on screen. Only the top-left
            // corner is checked.
            if (Left < SystemParameters.VirtualScreenLeft || Left >= SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
            {
                Left = 0;
            }
            // The same check for Top against the vertical span.
            if (Top < SystemParameters.VirtualScreenTop || Top >= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
            {
                Top = 0;
            }

            Title = BaseTitle;
        }

        private void btnAddAnnouncementPack_Click(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(p2AnnouncementsPath))
            {
                System.Windows.MessageBox.Show($"{p2AnnouncementsPath} does not exist. Please create the folder and try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var dialog = new CommonOpenFileDialog();
            dialog.Filters.Add(new CommonFileDialogFilter("Zip Files", ".zip"));
            dialog.DefaultDirectory = p2AnnouncementsPath;
            var result = dialog.ShowDialog();
            if (result != CommonFileDialogResult.Ok)
            {
                return;
            }
            var selectedPath = dialog.FileName;
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            // The zip name without extension, e.g. "MyPack.zip" gives "MyPack". It is matched
            // against the part before the first '/' in config values and used as the folder where
            // the readme is looked for, so the zip must hold a top-level folder of that name.
            var newPackName = System.IO.Path.GetFileNameWithoutExtension(selectedPath);

            try
            {
                // Extracts into the Announcements folder itself, overwriting files. On failure the
                // exception text is shown and config.cfg is left untouched.
                ZipFile.ExtractToDirectory(selectedPath, p2AnnouncementsPath, overwriteFiles: true);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
                return;
            }
            var configPath = System.IO.Path.Combine(p2AnnouncementsPath, "config.cfg");
            string configText = File.ReadAllText(configPath);
            // Lets the parser accept a comma before a closing brace, such as the comma the removal
            // code leaves when it deletes the last block.
            JsonDocumentOptions options = new() { AllowTrailingCommas = true };
            var root = JsonDocument.Parse(configText, options).RootElement;

            // The loop reads Pack0, Pack1, … until GetProperty throws KeyNotFoundException.
            // packIndex ends at the first missing index, and foundIndex is the first pack with a
            // string value whose leading path segment is newPackName. For example, with Pack0 to
            // Pack2 present and "MyPack/intro.wav" in Pack1, foundIndex is 1 and packIndex is 3. A
            // gap in the numbering ends the scan.
            int foundIndex = -1;
            int packIndex = 0;
            do
            {
                try
                {
                    System.Text.Json.JsonElement packElement = root.GetProperty($"Pack{packIndex}");
                    if (foundIndex == -1)
                    {
                        foreach (var prop in packElement.EnumerateObject())
                        {
                            var str = prop.Value.GetString();
                            if (str != null && str.Contains('/'))
                            {
                                if (str.Split('/')[0] == newPackName)
                                {
                                    foundIndex = packIndex;
                                    break;
                                }
                            }
                        }
                    }
                    packIndex++;
                }
                catch (KeyNotFoundException)
                {
                    break;
                }
            }
            while (true);

            // The limit of 25 applies only to new packs; a pack already in the config can still be
            // updated when 25 are present.
            if (packIndex >= 25 && foundIndex == -1)
            {
                System.Windows.MessageBox.Show("Maximum number of announcement packs reached (25). Please remove an existing pack before adding a new one.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Checked in this order inside the extracted pack folder; the first that exists is
            // used.
            string[] possibleReadmeFiles = [
                "read me.txt",
                "readme.txt",
                "CustomAnnouncementPack.json",
            ];

            string readmePath = null;
            foreach (var possibleReadmeFile in possibleReadmeFiles)
            {
                var possibleReadmePath = Path.Combine(p2AnnouncementsPath, newPackName, possibleReadmeFile);
                if (File.Exists(possibleReadmePath))
                {
                    readmePath = possibleReadmePath;
                    break;
                }
            }
            if (readmePath == null)
            {
                System.Windows.MessageBox.Show($"None of the following files were found in the extracted folder: {string.Join(", ", possibleReadmeFiles)}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var readmeLines = File.ReadAllLines(readmePath).ToList();

            int index = readmeLines.FindIndex(s => s.Contains("PackX"));
            if (index == -1)
            {
                System.Windows.MessageBox.Show("readme.txt does not contain a PackX description section.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var startOfPackDescription = index + 1;
            var endOfPackDescription = readmeLines.FindIndex(startOfPackDescription, s => s.Contains("}"));
            var packDescriptionLines = readmeLines.GetRange(startOfPackDescription, endOfPackDescription - startOfPackDescription);
            // Splits on CRLF when the file contains it, otherwise on LF. WriteAllLines then writes
            // each line with Environment.NewLine.
            var fileLines = configText.Split(configText.Contains("\r\n") ? "\r\n" : "\n").ToList();
            if (foundIndex != -1)
            {
                // Starts on the line after the "PackN" header. Lines are removed until a line
                // containing "}" moves into that slot, and the new description is inserted there,
                // so the header and closing brace stay in place.
                int startOfOldPack = fileLines.FindIndex(s => s.Trim().StartsWith($"\"Pack{foundIndex}\"")) + 1;
                while (!fileLines[startOfOldPack].Contains("}"))
                {
                    fileLines.RemoveAt(startOfOldPack);
                }
                fileLines.InsertRange(startOfOldPack, packDescriptionLines);
                File.WriteAllLines(configPath, fileLines);
                System.Windows.MessageBox.Show($"Announcement pack {newPackName} updated successfully!");
            }
            else
            {
                // The last "}" line is taken as the end of the root object, and the one before it
                // as the end of the final pack block, which gets a comma so that a block can
                // follow it.
                var lastPackDescriptionEnd = fileLines.FindLastIndex(s => s.Contains("}"));
                var secondToLastPackDescriptionEnd = fileLines.FindLastIndex(lastPackDescriptionEnd - 1, s => s.Contains("}"));
                if (!fileLines[secondToLastPackDescriptionEnd].EndsWith(","))
                {
                    fileLines[secondToLastPackDescriptionEnd] += ",";
                }
                // All three inserts use the same position, so they are added in reverse and the
                // result reads header, description, " }". The header uses packIndex, the first
                // unused number.
                fileLines.Insert(secondToLastPackDescriptionEnd + 1, " }");
                fileLines.InsertRange(secondToLastPackDescriptionEnd + 1, packDescriptionLines);
                fileLines.Insert(secondToLastPackDescriptionEnd + 1, $" \"Pack{packIndex}\": {{");
                File.WriteAllLines(configPath, fileLines);
                System.Windows.MessageBox.Show($"Announcement pack {newPackName} added successfully!");
            }
        }

        private void btnRemoveAnnouncementPack_Click(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(p2AnnouncementsPath))
            {
                System.Windows.MessageBox.Show($"{p2AnnouncementsPath} does not exist. Please create the folder and try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var dialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                DefaultDirectory = p2AnnouncementsPath
            };
            var result = dialog.ShowDialog();
            if (result != CommonFileDialogResult.Ok)
            {
                return;
            }
            var selectedPath = dialog.FileName;
            // The pack name is the last path component of the chosen folder.
            var selectedPackName = Path.GetFileName(selectedPath);

            var configPath = System.IO.Path.Combine(p2AnnouncementsPath, "config.cfg");
            string configText = File.ReadAllText(configPath);
            JsonDocumentOptions options = new() { AllowTrailingCommas = true };
            var root = JsonDocument.Parse(configText, options).RootElement;

            int foundIndex = -1;
            int packIndex = 0;
            do
            {
                try
                {
                    System.Text.Json.JsonElement packElement = root.GetProperty($"Pack{packIndex}");
                    if (foundIndex == -1)
                    {
                        foreach (var prop in packElement.EnumerateObject())
                        {
                            var str = prop.Value.GetString();
                            if (str != null)
                            {
                                if (str.Contains('/'))
                                {
                                    if (str.Split('/')[0] == selectedPackName)
                                    {
                                        foundIndex = packIndex;
                                        break;
                                    }
                                }
                                else if (prop.Name == "Title" && str.Replace(' ', '_') == selectedPackName)
                                {
                                    foundIndex = packIndex;
                                    break;
                                }
                            }
                        }
                    }
                    packIndex++;
                }
                catch (KeyNotFoundException)
                {
                    break;
                }
            }
            while (true);

            // Nothing is written or deleted when no block matches.
            if (foundIndex == -1)
            {
                System.Windows.MessageBox.Show($"Announcement pack {selectedPackName} not found in config.cfg.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var fileLines = configText.Split(configText.Contains("\r\n") ? "\r\n" : "\n").ToList();
            // Removes the lines from the "PackN" header through the first line containing "}",
            // including the brace line.
            int startOfPack = fileLines.FindIndex(s => s.Trim().StartsWith($"\"Pack{foundIndex}\""));
            while (!fileLines[startOfPack].Contains("}"))
            {
                fileLines.RemoveAt(startOfPack);
            }
            fileLines.RemoveAt(startOfPack); // Remove the line with "}"

            // Update remaining pack IDs
            for (int i = startOfPack; i < fileLines.Count; i++)
            {
                if (fileLines[i].Trim().StartsWith("\"Pack"))
                {
                    // Takes the text between "Pack" and the next quote, e.g. "Pack3": { gives "3",
                    // which is rewritten as "2" so the numbers stay contiguous for the scan loops
                    // above.
                    var oldPackIndexString = fileLines[i].Split("Pack")[1].Split('"')[0];
                    var oldPackIndex = int.Parse(oldPackIndexString);
                    var newPackIndex = oldPackIndex - 1;
                    fileLines[i] = fileLines[i].Replace(oldPackIndexString, newPackIndex.ToString());
                }
            }

            // The config is written before the folder is deleted, so a failed delete leaves the
            // pack already unregistered.
            File.WriteAllLines(configPath, fileLines);

            // Delete the folder containing the announcement pack
            System.IO.Directory.Delete(selectedPath, recursive: true);

            System.Windows.MessageBox.Show($"Announcement pack {selectedPackName} removed successfully!");
        }

        private void btnCreateCustomAnnouncementPack_Click(object sender, RoutedEventArgs e)
        {
            // Opened modally with no folder, to create a new pack.
            new CustomAnnouncementPackCreator().ShowDialog();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Saved here and read back in the constructor on the next start.
            Properties.Settings.Default.MainWindowLeft = Left;
            Properties.Settings.Default.MainWindowTop = Top;
            Properties.Settings.Default.Save();
        }

        private void btnEditCustomAnnouncementPack_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                DefaultDirectory = p2AnnouncementsPath
            };
            var result = dialog.ShowDialog();
            if (result != CommonFileDialogResult.Ok)
            {
                return;
            }
            var selectedFolder = dialog.FileName;
            // Only folders containing CustomAnnouncementPack.json open in the editor; the readme
            // names accepted by the add path are not enough here.
            if (File.Exists(Path.Combine(selectedFolder, "CustomAnnouncementPack.json")))
            {
                new CustomAnnouncementPackCreator(selectedFolder).ShowDialog();
            }
            else
            {
                System.Windows.MessageBox.Show("CustomAnnouncementPack.json not found in the selected folder.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
