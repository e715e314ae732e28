/*
 * Builds a window for creating or editing a custom announcement pack, which maps each announcement
 * field to a built-in voice option or to a user-chosen .ogg file. The parameterless constructor
 * builds a label and combo box per field, laid out in a grid of up to 20 rows per column, and the
 * folder constructor then fills them from an existing CustomAnnouncementPack.json. Every combo
 * carries a ComboBoxTag whose CustomFile marks a custom choice. ComboBox_DropDownClosed keeps
 * those tags, the "Custom File..." item text and the column widths in step. CreateButton_Click
 * writes the JSON under a "PackX" key, copies the custom sounds beside it and zips the pack
 * folder.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Passenger2_Companion;

public partial class CustomAnnouncementPackCreator
{
    /// <summary>
    /// Pack folder being edited, or null for a new pack; save uses it to choose between writing
    /// beside the old pack and asking for a base folder.
    /// </summary>
    private readonly string? Folder;
    /// <summary>
    /// Entry 0 is the title, which gets a text box; every later entry gets one combo box. The
    /// constructor, load and save loops all start at index 1 for that reason. Each entry is also
    /// the JSON key the field is saved under.
    /// </summary>
    private readonly List<string> FieldTypes = [
        "Title",
        "Captain Welcome",
        "Captain Descent",
        "Captain Turbulence",
        "Captain Delay",
        "Captain Point Of Interest",
        "Captain Do Not Disturb",
        "Captain Available",
        "Captain Request Food",
        "Captain Request Drink",
        "Captain Interphone Answer",
        "Captain Welfare Okay",
        "Captain Welfare Request Food",
        "Captain Welfare Request Drink",
        "Captain Emergency Standby",
        "Captain Emergency Stand Down",
        "Captain Emergency Evacuate",
        "Captain Emergency Divert",
        "Captain Event Ackowledge",
        "Flight Attendant Boarding",
        "Flight Attendant Boarding Complete",
        "Flight Attendant Safety Demo Audio",
        "Flight Attendant Safery Demo Video",
        "Flight Attendant Cabin Secure",
        "Flight Attendant After Take Off",
        "Flight Attendant Service Bar",
        "Flight Attendant Service Meal",
        "Flight Attendant Service Duty Free",
        "Flight Attendant Descent",
        "Flight Attendant After Landing",
        "Flight Attendant Disembark",
        "Flight Attendant Doors Automatic",
        "Flight Attendant Arm Doors",
        "Flight Attendant Doors Manual",
        "Flight Attendant Disarm Doors",
        "Flight Attendant Cabin Lights",
        "Flight Attendant Captain Welfare",
        "Flight Attendant Captain Welfare Okay",
        "Flight Attendant Captain Request",
        "Flight Attendant Captain Do Not Disturb",
        "Flight Attendant Captain Available",
        "Flight Attendant Interphone Answer",
        "Flight Attendant Emergency Landing",
        "Flight Attendant Emergency Ditching",
        "Flight Attendant Event Disruptive Passenger",
        "Flight Attendant Event Disruptive Passenger Escalate",
        "Flight Attendant Event Disruptive Passenger Resolved",
        "Flight Attendant Event Drunk Passenger",
        "Flight Attendant Event Late Baggage",
        "Flight Attendant Event Late Baggage Resolved",
        "Flight Attendant Event Medical",
        "Flight Attendant Event Medical Doctor Request",
        "Flight Attendant Event Medical Doctor Worse",
        "Flight Attendant Event Medical Doctor Resolved",
        "Flight Attendant Event Medical No Doctor",
        "Flight Attendant Event Oven Fire",
        "Flight Attendant Event Oven Fire Worse",
        "Flight Attendant Event Oven Fire Resolved",
        "Flight Attendant Event Slow Decompression",
        "Flight Attendant Event Smell In Cabin",
        "Flight Attendant Event Smell In Cabin Worse",
        "Flight Attendant Event Smell In Cabin Resolved",
        "Flight Attendant Event Smoke In Cabin",
        "Flight Attendant Event Smoke In Cabin Worse",
        "Flight Attendant Event Smoke In Cabin Resolved",
        "Gate Welcome",
        "Gate Wait",
        "Gate Boarding",
        "Gate Number 0",
        "Gate Number 1",
        "Gate Number 2",
        "Gate Number 3",
        "Gate Number 4",
        "Gate Number 5",
        "Gate Number 6",
        "Gate Number 7",
        "Gate Number 8",
        "Gate Number 9"
    ];
    /// <summary>
    /// Captain combos hold only these items plus "Custom File...", so a captain combo has exactly
    /// two items.
    /// </summary>
    private readonly List<string> DefaultCaptainOptions = ["Default"];
    /// <summary>
    /// Flight attendant and gate combos list these in this order, and the flight attendant
    /// change-all combo uses the same order, so an index chosen there selects the same option in
    /// each field.
    /// </summary>
    private readonly List<string> DefaultFlightAttendantOptions = [
        "English US Male",
        "English US Female",
        "English UK Male",
        "English UK Female",
        "English AU Male",
        "English AU Female",
        "Arabic Male",
        "Arabic Female",
        "Dutch Male",
        "Dutch Female",
        "French Male",
        "French Female",
        "German Male",
        "German Female",
        "Greek Male",
        "Greek Female",
        "Hebrew Male",
        "Hebrew Female",
        "Italian Male",
        "Italian Female",
        "Mandarin Male",
        "Mandarin Female",
        "Portuguese (PT) Male",
        "Portuguese (PT) Female",
        "Spanish Male",
        "Spanish Female"
    ];
    /// <summary>
    /// The title text box first, then the field combos in FieldTypes order; the change-all combos
    /// are not added. Lookups go by control Name, which is the field with spaces replaced by
    /// underscores.
    /// </summary>
    private readonly List<Control> controls = [];
    private readonly Button createButton;
    private readonly Grid grid;
    private readonly JsonSerializerOptions options = new() {
        WriteIndented = true
    };

    /// <summary>
    /// Builds the whole layout in code under WindowGrid: the title row, the field grid, the
    /// change-all row and the Create button, stacked vertically.
    /// </summary>
    public CustomAnnouncementPackCreator() {
        InitializeComponent();

        var main = new StackPanel() {
            Orientation = Orientation.Vertical
        };
        WindowGrid.Children.Add(main);

        var titlePanel = new StackPanel() {
            Orientation = Orientation.Horizontal
        };
        main.Children.Add(titlePanel);

        var titleLabel = new Label() {
            Content = "Title"
        };
        titlePanel.Children.Add(titleLabel);
        var titleTextBox = new TextBox() {
            Name = ConvertFieldToName("Title"),
            Text = "Custom Announcement Pack",
            Width = 500
        };
        titlePanel.Children.Add(titleTextBox);
        controls.Add(titleTextBox);

        // Each field takes a label column and a combo column. For example, the 78 entries give
        // Ceiling(78 / 20) = Ceiling(3.9) = 4 columns, so 8 column definitions.
        var columns = (int)System.Math.Ceiling(FieldTypes.Count / 20f);
        grid = new Grid();
        for (var i = 0; i < columns * 2; i++) {
            grid.ColumnDefinitions.Add(new ColumnDefinition());
        }
        for (var i = 0; i < 20; i++) {
            grid.RowDefinitions.Add(new RowDefinition());
        }

        // Starts at 1 to skip the title. With 77 combo fields, the four columns hold 20, 20, 20
        // and 17 rows.
        var iField = 1;
        for (var column = 0; column < columns; column++) {
            double maxLabelWidth = 0;
            double maxComboBoxWidth = 0;
            var fieldStart = iField;
            // The row loop also stops when the fields run out, which leaves the last column short.
            for (var row = 0; row < 20 && iField < FieldTypes.Count; row++) {
                var field = FieldTypes[iField];
                var label = new Label() {
                    Content = field
                };
                label.SetValue(Grid.RowProperty, row);
                label.SetValue(Grid.ColumnProperty, column * 2);
                grid.Children.Add(label);
                // Measuring with unbounded space gives the label's natural width, so the label
                // column can be sized to its widest entry.
                label.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                if (label.DesiredSize.Width > maxLabelWidth) {
                    maxLabelWidth = label.DesiredSize.Width;
                }

                var comboBox = new ComboBox() {
                    Name = ConvertFieldToName(field)
                };
                // Names use underscores, but field still holds the spaced text here. Any field not
                // starting with "Captain", gate fields included, gets the flight attendant
                // options.
                if (field.StartsWith("Captain")) {
                    comboBox.Items.Add(DefaultCaptainOptions[0]);
                }
                else {
                    foreach (var option in DefaultFlightAttendantOptions) {
                        comboBox.Items.Add(option);
                    }
                }
                // Must stay the last item, since other code finds the custom choice at index
                // Items.Count - 1 and UpdateComboBoxCustomFileName rewrites Items[^1].
                comboBox.Items.Add("Custom File...");
                // CustomFile starts null, which means a built-in option is selected.
                comboBox.Tag = new ComboBoxTag(field, comboBox, null);
                comboBox.SelectedIndex = 0;
                comboBox.DropDownClosed += ComboBox_DropDownClosed;
                comboBox.SetValue(Grid.RowProperty, row);
                comboBox.SetValue(Grid.ColumnProperty, column * 2 + 1);
                comboBox.Margin = new Thickness(2);
                grid.Children.Add(comboBox);
                controls.Add(comboBox);

                // Auto width lets Measure report the content width rather than a fixed one.
                comboBox.Width = double.NaN;
                comboBox.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                if (comboBox.DesiredSize.Width > maxComboBoxWidth) {
                    maxComboBoxWidth = comboBox.DesiredSize.Width;
                }

                iField++;
            }
            // The 10-unit padding on each column leaves room beside the widest label or combo.
            grid.ColumnDefinitions[column * 2].Width = new GridLength(maxLabelWidth + 10);
            grid.ColumnDefinitions[column * 2 + 1].Width = new GridLength(maxComboBoxWidth + 10);

            // Second pass over the same fields: every combo in the column is fixed to the widest
            // one so they line up.
            iField = fieldStart;
            for (var row = 0; row < 20 && iField < FieldTypes.Count; row++) {
                ((ComboBox)controls.Single(c => c.Name == ConvertFieldToName(FieldTypes[iField]))).Width = maxComboBoxWidth;
                iField++;
            }
        }
        main.Children.Add(grid);

        var changeAllPanel = new StackPanel() {
            Orientation = Orientation.Horizontal
        };
        main.Children.Add(changeAllPanel);
        var labelChangeAllCaptain = new Label() {
            Content = "Change All Non-Custom Captain Announcements"
        };
        changeAllPanel.Children.Add(labelChangeAllCaptain);
        // The change-all combos start with no selection, so closing one without choosing returns
        // early in the handler.
        var cmbChangeAllCaptain = new ComboBox() {
            Name = "cmbChangeAllCaptain"
        };
        cmbChangeAllCaptain.Items.Add(DefaultCaptainOptions[0]);
        cmbChangeAllCaptain.DropDownClosed += ComboBox_DropDownClosed;
        changeAllPanel.Children.Add(cmbChangeAllCaptain);
        var labelChangeAllFlightAttendant = new Label() {
            Content = "Change All Non-Custom Flight Attendant Announcements"
        };
        changeAllPanel.Children.Add(labelChangeAllFlightAttendant);
        var cmbChangeAllFlightAttendant = new ComboBox() {
            Name = "cmbChangeAllFlightAttendant"
        };
        foreach (var option in DefaultFlightAttendantOptions) {
            cmbChangeAllFlightAttendant.Items.Add(option);
        }
        cmbChangeAllFlightAttendant.DropDownClosed += ComboBox_DropDownClosed;
        changeAllPanel.Children.Add(cmbChangeAllFlightAttendant);

        createButton = new Button() {
            Content = "Create"
        };
        createButton.Click += CreateButton_Click;
        main.Children.Add(createButton);

        // Walks the full visual tree under WindowGrid and gives every control a 2-unit margin.
        EnumVisual(WindowGrid, visual => {
            if (visual is Control control) {
                control.Margin = new Thickness(2);
            }
        });

        // Move to last saved position
        ResizeMode = ResizeMode.NoResize;
        Left = Properties.Settings.Default.CustomAnnouncementPackCreatorLeft;
        Top = Properties.Settings.Default.CustomAnnouncementPackCreatorTop;

        // Ensure the position is valid (i.e. window is not rendered offscreen)
        if (Left < SystemParameters.VirtualScreenLeft || Left >= SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth) {
            Left = 0;
        }
        if (Top < SystemParameters.VirtualScreenTop || Top >= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight) {
            Top = 0;
        }
    }

    /// <summary>
    /// Runs the parameterless constructor first so every control exists before the values are
    /// loaded. The file must hold a "PackX" object of field-to-option strings, and the "PackX" and
    /// "Title" keys are read directly.
    /// </summary>
    public CustomAnnouncementPackCreator(string folder) : this() {
        Folder = folder;

        var packX = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(folder, "CustomAnnouncementPack.json")));
        var pack = packX!["PackX"];

        ((TextBox)controls.Find(c => c.Name == ConvertFieldToName("Title"))!).Text = pack["Title"];

        for (var i = 1; i < FieldTypes.Count; i++) {
            var field = FieldTypes[i];
            var comboBox = (ComboBox)controls.Find(c => c.Name == ConvertFieldToName(field))!;
            var comboBoxTag = (ComboBoxTag)comboBox.Tag;

            if (pack.TryGetValue(field, out var option)) {
                // Save writes custom files as "folder/name", so a '/' marks a custom file. Only
                // the file name is kept, and it is rebuilt inside this pack folder. For example,
                // "My_Pack/hello.ogg" becomes Path.Combine(folder, "hello.ogg").
                if (option.Contains('/')) {
                    comboBoxTag.CustomFile = Path.Combine(folder, Path.GetFileName(option));
                    UpdateComboBoxCustomFileName(comboBox);
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
                else {
                    // An option not in this combo's list gives -1, which leaves the combo with no
                    // selection; saving then writes the first option, as for a missing field.
                    comboBox.SelectedIndex = comboBox.Items.IndexOf(option);
                }
            }

        }

        createButton.Content = "Save";
    }

    /// <summary>
    /// Per-combo state kept in Tag. CustomFile holds the full path of the chosen sound, or null for
    /// a built-in option.
    /// </summary>
    private class ComboBoxTag(string field, ComboBox comboBox, string? customFile)
    {
        public string Field = field;
        public ComboBox ComboBox = comboBox;
        public string? CustomFile = customFile;
    }

    /// <summary>
    /// Turns a field into the control Name used for lookups, for example "Gate Number 0" to
    /// "Gate_Number_0".
    /// </summary>
    private static string ConvertFieldToName(string field) {
        return field.Replace(" ", "_");
    }

    /// <summary>
    /// Depth-first: each child gets the action before its own children.
    /// </summary>
    public static void EnumVisual(Visual myVisual, System.Action<Visual> action) {
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++) {
            var childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);
            action.Invoke(childVisual);
            EnumVisual(childVisual, action);
        }
    }

    /// <summary>
    /// Fires whenever a drop-down closes, even if the selection did not change. It applies the
    /// selection and then resizes the affected combo columns.
    /// </summary>
    private void ComboBox_DropDownClosed(object sender, System.EventArgs e) {
        var comboBox = (ComboBox)sender;
        // Nothing to apply when no item is selected, as with a change-all combo not yet used.
        if (comboBox.SelectedIndex == -1) {
            return;
        }

        // Change-all combos copy their index to every matching field combo that has no custom
        // file. Captain fields take the captain index, and all other fields, gate ones included,
        // take the flight attendant index.
        if (comboBox.Name.StartsWith("cmbChangeAll")) {
            if (comboBox.Name.Contains("Captain")) {
                foreach (var control in controls) {
                    if (control is ComboBox comboBoxControl && control.Name.StartsWith("Captain") && control.Name != comboBox.Name && ((ComboBoxTag)comboBoxControl.Tag).CustomFile == null) {
                        comboBoxControl.SelectedIndex = comboBox.SelectedIndex;
                    }
                }
            }
            else {
                foreach (var control in controls) {
                    if (control is ComboBox comboBoxControl && !control.Name.StartsWith("Captain") && control.Name != comboBox.Name && ((ComboBoxTag)comboBoxControl.Tag).CustomFile == null) {
                        comboBoxControl.SelectedIndex = comboBox.SelectedIndex;
                    }
                }
            }
        }
        else {
            var comboBoxTag = (ComboBoxTag)comboBox.Tag;
            // Last item selected: ask for a file. Cancelling keeps a file chosen before, or else
            // falls back to the first option so the combo never shows "Custom File..." without a
            // file.
            if (comboBox.SelectedIndex == comboBox.Items.Count - 1) {
                var openFileDialog = new CommonOpenFileDialog();
                openFileDialog.Filters.Add(new CommonFileDialogFilter("OGG Vorbis Files", "*.ogg"));
                var result = openFileDialog.ShowDialog(this);
                if (result == CommonFileDialogResult.Ok) {
                    comboBoxTag.CustomFile = openFileDialog.FileName;
                    UpdateComboBoxCustomFileName(comboBox);
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
                else if (comboBoxTag.CustomFile == null) {
                    comboBox.SelectedIndex = 0;
                }
            }
            else {
                // A built-in option was picked, so any earlier custom file is dropped and the last
                // item's text goes back to "Custom File...".
                comboBoxTag.CustomFile = null;
                UpdateComboBoxCustomFileName(comboBox);
            }
        }

        // A field combo changes only its own column. A change-all combo can change every field, so
        // all combo columns, the odd indices 1, 3, 5 and 7, are resized.
        var columns = new List<int>();
        if (controls.Contains(comboBox)) {
            columns.Add((int)comboBox.GetValue(Grid.ColumnProperty));
        }
        else {
            for (var i = 0; i < grid.ColumnDefinitions.Count / 2; i++) {
                columns.Add(i * 2 + 1);
            }
        }

        foreach (var column in columns) {
            double maxWidth = 0;
            for (var i = 0; i < controls.Count; i++) {
                if (controls[i] is ComboBox comboBoxControl && (int)comboBoxControl.GetValue(Grid.ColumnProperty) == column) {
                    // Same measure-then-fix method as the constructor, needed because a custom
                    // file name shown in the last item can widen a combo.
                    comboBoxControl.Width = double.NaN;
                    comboBoxControl.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                    if (comboBoxControl.DesiredSize.Width > maxWidth) {
                        maxWidth = comboBoxControl.DesiredSize.Width;
                    }
                }
            }
            grid.ColumnDefinitions[column].Width = new GridLength(maxWidth + 10);
            for (var i = 0; i < controls.Count; i++) {
                if (controls[i] is ComboBox comboBoxControl && (int)comboBoxControl.GetValue(Grid.ColumnProperty) == column) {
                    comboBoxControl.Width = maxWidth;
                }
            }
        }
    }

    /// <summary>
    /// Shows the chosen file name without extension in the last item, for example "Custom File...
    /// (hello)", so the selected custom entry shows which file it uses.
    /// </summary>
    private static void UpdateComboBoxCustomFileName(ComboBox comboBox) {
        var comboBoxTag = (ComboBoxTag)comboBox.Tag;
        if (comboBoxTag.CustomFile != null) {
            comboBox.Items[^1] = "Custom File... (" + Path.GetFileNameWithoutExtension(comboBoxTag.CustomFile) + ")";
        }
        else {
            comboBox.Items[^1] = "Custom File...";
        }
    }

    /// <summary>
    /// Saves the pack: builds the JSON, writes it to the pack folder, copies custom sounds there
    /// and zips the folder.
    /// </summary>
    private void CreateButton_Click(object sender, RoutedEventArgs e) {
        var title = ((TextBox)controls.Find(c => c.Name == ConvertFieldToName("Title"))!).Text;
        var folder = title.Replace(" ", "_");
        // Keeps only ASCII letters, digits and underscores. The i-- checks the character that
        // shifted into the removed slot. For example, "My Pack #2!" becomes "My_Pack_#2!" and then
        // "My_Pack_2".
        for (int i = 0; i < folder.Length; i++) {
            if (!char.IsAsciiLetterOrDigit(folder[i]) && folder[i] != '_') {
                folder = folder.Remove(i, 1);
                i--;
            }
        }

        var pack = new Dictionary<string, string> {
            ["Title"] = title
        };
        // Every field is written, so a saved pack always has a key for each FieldTypes entry.
        for (var i = 1; i < FieldTypes.Count; i++) {
            var field = FieldTypes[i];
            var comboBox = (ComboBox)controls.Find(c => c.Name == ConvertFieldToName(field))!;
            var comboBoxTag = (ComboBoxTag)comboBox.Tag;

            if (comboBoxTag.CustomFile != null) {
                // The "folder/name" form with a '/' is what the loading constructor uses to
                // recognise a custom file.
                pack[field] = folder + "/" + Path.GetFileName(comboBoxTag.CustomFile);
            }
            else {
                // A combo left with no selection, as after loading an unknown option, saves its
                // first option.
                pack[field] = (comboBox.SelectedItem ?? comboBox.Items[0]).ToString();
            }
        }

        var packX = new Dictionary<string, Dictionary<string, string>> {
            ["PackX"] = pack
        };
        var packString = JsonSerializer.Serialize(packX, options);

        string baseFolder;
        if (Folder is not null) {
            // When editing, the base is the parent of the pack folder, so the pack is written
            // beside itself.
            baseFolder = Path.GetFullPath(Path.Combine(Folder, ".."));
        }
        else {
            var commonOpenFileDialog = new CommonOpenFileDialog() {
                IsFolderPicker = true,
                Title = "Select Folder to Save Custom Announcement Pack"
            };
            var result = commonOpenFileDialog.ShowDialog(this);
            // Cancelling the folder picker ends the save before anything is written.
            if (result != CommonFileDialogResult.Ok) {
                return;
            }

            baseFolder = commonOpenFileDialog.FileName + "\\" + folder + "\\";
        }
        // An edited pack whose title changed gets a new folder beside the old one.
        Directory.CreateDirectory(baseFolder + "\\" + folder);

        File.WriteAllText(baseFolder + "\\" + folder + "\\CustomAnnouncementPack.json", packString);

        // Copy sounds
        for (var i = 1; i < FieldTypes.Count; i++) {
            var field = FieldTypes[i];
            var comboBox = (ComboBox)controls.Find(c => c.Name == ConvertFieldToName(field))!;
            var comboBoxTag = (ComboBoxTag)comboBox.Tag;

            if (comboBoxTag.CustomFile != null) {
                var newPath = $"{baseFolder}\\{folder}\\{Path.GetFileName(comboBoxTag.CustomFile)}";
                // Skips copying a file onto itself, which happens for custom sounds already in the
                // pack folder when an edited pack keeps its title.
                if (comboBoxTag.CustomFile != newPath) {
                    File.Copy(comboBoxTag.CustomFile, newPath, true);
                }
            }
        }

        // Zip it up
        var destFile = baseFolder + "\\" + folder + ".zip";
        // GetTempFileName creates an empty file, so it is deleted first; CreateFromDirectory fails
        // if its target already exists.
        string tmpFile = Path.GetTempFileName();
        try {
            // Ensure there is no existing old file
            File.Delete(destFile);
            File.Delete(tmpFile);

            // Create the .zip archive, first in the system temp folder. Only the pack folder goes
            // in, as the zip's single top folder, since the base may hold other packs.
            ZipFile.CreateFromDirectory(baseFolder + "\\" + folder, tmpFile, CompressionLevel.Optimal, true);

            // Move the successfully created .zip file to the final location
            File.Move(tmpFile, destFile);

            MessageBox.Show("Successfully created/edited custom announcement pack.");
            Close();
        }
        catch (System.Exception ex) {
            MessageBox.Show(ex.ToString());
        }

    }

    /// <summary>
    /// Stores the window position for the constructor to restore next time.
    /// </summary>
    private void Window_Closing(object sender, CancelEventArgs e) {
        Properties.Settings.Default.CustomAnnouncementPackCreatorLeft = Left;
        Properties.Settings.Default.CustomAnnouncementPackCreatorTop = Top;
        Properties.Settings.Default.Save();
    }
}
