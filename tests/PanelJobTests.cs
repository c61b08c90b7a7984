using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using static StartupTests;

// The three panels as the program joins them: the folder browser, the viewer settings panel and
// the event panel, run from Program.Main on a folder the test makes.
public class PanelJobTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "panels" + Guid.NewGuid().ToString("N"));

    public PanelJobTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "b", "deep", "deeper"));
        Directory.CreateDirectory(Path.Combine(root, "a"));
        using (var bitmap = new Bitmap(40, 30)) bitmap.Save(Path.Combine(root, "b", "pic.png"), ImageFormat.Png);
    }

    public void Dispose() => Directory.Delete(root, true);

    private static NodeTreeView Tree(MainForm main) => Field<NodeTreeView>(Field<FolderBrowserForm>(main, "folderBrowser"), "treeView");

    private static string[] Titles(ItemList<NavItem> nodes) => nodes.Select(n => n.GetTitle()).ToArray();

    // File > Open Folder hands the chosen folder to ImageLoader (after the dialog); the tree shows
    // it expanded with its subfolders sorted by name. Files are not listed: the file-type list is a
    // hidden string (FolderBrowserForm.supportedExtensions), so pic.png never joins the tree.
    [Fact]
    public void OpenFolderShowsTheFolderTreeWithoutItsFiles()
    {
        RunProgram(new string[0], main =>
        {
            ImageLoader.GetInstance().OpenFolder(root);
            var top = Assert.Single(Tree(main).Nodes);
            Assert.Equal(Path.GetFileName(root), top.GetTitle());
            Assert.True(top.GetExpanded());
            Assert.Equal(new[] { "a", "b" }, Titles(top.GetChildren()));
            Assert.Equal(new[] { "deep" }, Titles(top.GetChildren()[1].GetChildren()));
        });
    }

    // A folder's grandchildren load when it is expanded; F2 rebuilds the tree and keeps the
    // selected root expanded and selected; a folder dropped on the tree joins it as a root; a file
    // node (as the tree would list it) opens its image in the viewer when selected.
    [Fact]
    public void FolderBrowserLoadsLazilyRebuildsAndTakesDrops()
    {
        RunProgram(new string[0], main =>
        {
            var tree = Tree(main);
            ImageLoader.GetInstance().OpenFolder(root);
            var b = tree.Nodes[0].GetChildren()[1];
            var deep = b.GetChildren()[0];
            Assert.Empty(deep.GetChildren());
            b.SetExpanded(true);
            Assert.Equal(new[] { "deeper" }, Titles(deep.GetChildren()));
            Assert.Same(b, tree.SelectedNodes.Last());

            tree.SelectNode(tree.Nodes[0]);
            Field<ToolStripMenuItem>(main, "rebuildTreeMenuItem").PerformClick();
            var rebuilt = Assert.Single(tree.SelectedNodes);
            Assert.NotSame(b.GetParent(), rebuilt);
            Assert.Same(tree.Nodes[0], rebuilt);
            Assert.True(rebuilt.GetExpanded());

            var other = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(root), Path.GetFileName(root) + "x")).FullName;
            try
            {
                var drop = new DataObject(DataFormats.FileDrop, new[] { other });
                typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(tree, new object[] { new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                Assert.Equal(2, tree.Nodes.Count);
                Assert.Equal(Path.GetFileName(other), tree.SelectedNodes.Last().GetTitle());
            }
            finally { Directory.Delete(other); }

            var file = new NavItem("pic");
            file.SetData(new ImageEntry { Source = ImageSource.File, Title = Path.Combine(root, "b", "pic.png") });
            tree.Nodes[0].GetChildren().Add(file);
            tree.SelectNode(file);
            Assert.Equal(file.GetData() is ImageEntry e ? e.Title : null, ImageLoader.GetInstance().GetImagePath());
        });
    }

    // The sort modes the sort-mode label steps through order the tree: mode 1 is by name, reversed.
    [Fact]
    public void SortModeOrdersTheTree()
    {
        RunProgram(new string[0], main =>
        {
            Field<ViewerSettingsPanel>(main, "viewerSettings").SortMode = (PhotoBoxSettings)1;
            ImageLoader.GetInstance().OpenFolder(root);
            Assert.Equal(new[] { "b", "a" }, Titles(Tree(main).Nodes[0].GetChildren()));
        });
    }

    // The settings panel's controls reach the viewer through ImageLoader: zoom mode and
    // slider, pen width and colour, selection and its colour; the image details fill in after a load.
    [Fact]
    public void SettingsPanelControlsReachTheViewer()
    {
        RunProgram(new string[0], main =>
        {
            var panel = Field<ViewerSettingsPanel>(main, "viewerSettings");
            panel.AutoZoom = ImageGlass.Base.PhotoBox.AutoZoomMode.ShrinkToClientSize;
            Assert.True(ImageLoader.GetInstance().LoadImageFile(Path.Combine(root, "b", "pic.png")));
            var page = (ImageViewerPage)Field<BoardControl>(main, "board").FocusedCard;
            var canvas = Field<ImageCanvas>(page, "canvas");
            Assert.Equal(ImageGlass.Base.PhotoBox.ZoomMode.ScaleToHeight, canvas.ZoomMode);
            Assert.NotEqual(ResourceStrings.K(1220986974), Field<AutoHeightLabel>(panel, "formatLabel").Text);

            var zoom = canvas.ZoomFactor;
            Field<ValueSlider>(panel, "zoomSlider").Value = 0;
            Assert.True(canvas.ZoomFactor < zoom);

            Field<ValueSlider>(panel, "penWidthSlider").Value = 30;
            Field<SettingsRadioButton>(panel, "redPenRadio").Checked = true;
            Assert.Equal(30f, canvas.GetPenWidth());
            Assert.Equal(Color.Red.ToArgb() & 0xFFFFFF, canvas.GetSecondaryColor().ToArgb() & 0xFFFFFF);

            Field<CircleCheckBox>(panel, "cropSelectionCheckBox").Checked = true;
            Field<SettingsRadioButton>(panel, "blueSelectionRadio").Checked = true;
            Assert.True(canvas.EnableSelection);
            Assert.Equal(Color.Blue, ImageLoader.GetInstance().SelectionColor);
        });
    }

    // The tone sliders' thumbs become the highlights-and-shadows parameters that ImageEffects reads.
    [Fact]
    public void ToneSliderValuesBecomeEffectParameters()
    {
        RunProgram(new string[0], main =>
        {
            var panel = Field<ViewerSettingsPanel>(main, "viewerSettings");
            Field<CircleCheckBox>(panel, "tonePreviewCheckBox").Checked = true;
            var slider = Field<TripleSlider>(panel, "highlightsShadowsSlider");
            slider.LeftValue = -50;
            slider.MiddleValue = 100;
            Assert.Equal(0.5f, ImageLoader.GetInstance().GetShadows());
            Assert.Equal(0f, ImageLoader.GetInstance().GetHighlights());
            Assert.Equal(0.5f, ImageLoader.GetInstance().GetClarity());

            // The panel's button that bakes the tone into the image lets the replaced bitmap go.
            Assert.True(ImageLoader.GetInstance().LoadImageFile(Path.Combine(root, "b", "pic.png")));
            var canvas = Field<ImageCanvas>(Field<BoardControl>(main, "board").FocusedCard, "canvas");
            var untoned = Field<DirectN.IComObject<DirectN.ID2D1Bitmap1>>(canvas, "m_sourceBitmap");
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Field<Control>(panel, "toneCommitButton"), new object[] { EventArgs.Empty });
            Assert.True(untoned.IsDisposed);
        });
    }

    // Ticking the tone preview shows the five sliders inside their panel: no window of the chain may
    // stay parked outside its parent (a slider's screen place is its parent's place plus its location).
    [Fact]
    public void TonePreviewShowsTheSlidersInsideTheirPanel()
    {
        RunProgram(new string[0], main =>
        {
            var panel = Field<ViewerSettingsPanel>(main, "viewerSettings");
            Field<CircleCheckBox>(panel, "tonePreviewCheckBox").Checked = true;
            Application.DoEvents();
            var slider = Field<TripleSlider>(panel, "temperatureTintSlider");
            foreach (Control c in new Control[] { slider, slider.Parent })
                Assert.Equal(c.Parent.PointToScreen(c.Location), c.PointToScreen(Point.Empty));
        });
    }

    // Selecting a folder in the tree lists its items in the event panel, which follows the theme.
    [Fact]
    public void EventPanelListsTheSelectedFolderAndFollowsTheTheme()
    {
        RunProgram(new string[0], main =>
        {
            ImageLoader.GetInstance().OpenFolder(root);
            var tree = Tree(main);
            tree.SelectNode(tree.Nodes[0]);
            var events = Field<IEventDispatcher>(main, "eventDispatcher");
            var grid = Field<GridEventBridge>(events, "grid");
            Assert.Equal(2, grid.GetRows().Count);
            Assert.Equal("a", grid.GetRows()[0].Cells[0].Value);

            ThemeProvider.SetCurrent(new DefaultConfiguration()); // the theme the program starts with
            var before = events.BackColor;
            Field<ToolStripMenuItem>(main, "themeMenuItem").PerformClick();
            Assert.NotEqual(before, events.BackColor);
            Assert.Equal(ThemeProvider.Current().GetPalette().ControlBackground(), events.BackColor);
        });
    }
}
