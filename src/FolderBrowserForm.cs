/*
 * Hosts a dockable folder tree that lists image files whose extension is supported and passes the
 * selected item to the ImageLoader singleton. Folder paths reach LoadFolder from OpenFolder,
 * RebuildTree and ShowPath, and ShowPath is also fed by drag and drop. LoadFolder prunes the old
 * top-level nodes and calls the recursive AddFolderNode, which builds several levels at once.
 * Expanding a folder node fills any still-empty child folders through LoadChildFolders, so the
 * tree is read from disk ahead of what the user sees. RebuildTree reloads currentFolder and
 * restores the selection by path, and status text goes to listeners held in a delegate field that
 * is updated without locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

public sealed class FolderBrowserForm : BaseForm
{
    /// <summary>
    /// Loaded once from resources. An extension counts as supported when the lower-cased extension,
    /// with the same resource string added on both sides, occurs anywhere in this string.
    /// </summary>
    private readonly string supportedExtensions;

    /// <summary>
    /// Last folder that OpenFolder accepted. RebuildTree reloads it, and does nothing while it is
    /// null, empty or gone from disk.
    /// </summary>
    private string currentFolder;

    /// <summary>
    /// When set, the next SelectionChanged event is consumed without loading anything, and the flag
    /// clears itself.
    /// </summary>
    private bool suppressNextSelection;
    private bool isBulkExpanding; // true trong lúc expand/collapse bulk (tránh nested invoke)

    /// <summary>
    /// Status text sink. It is null when no listener is registered, so each raise uses ?.Invoke,
    /// and it is written only through the compare-exchange loops below.
    /// </summary>
    private Action<string> statusChanged;

    private IContainer components;

    private NodeTreeView treeView;

    private ImageList imageList;

    public FolderBrowserForm()
    {
        // The extension list is loaded before InitializeComponent, and the tree events are wired
        // afterwards, because treeView only exists once InitializeComponent has run.
        this.supportedExtensions = ResourceStrings.K(1220995410);
        this.InitializeComponent();
        this.DoubleBuffered = true;
        this.treeView.DragDrop += this.TreeView_DragDrop;
        this.treeView.DragEnter += this.TreeView_DragEnter;
        this.treeView.DragOver += this.TreeView_DragOver;
        this.treeView.Expanded += this.TreeView_NodeExpanded;
        this.treeView.Collapsed += this.TreeView_NodeCollapsed;
        this.treeView.SelectionChanged += this.TreeView_SelectionChanged;
        this.treeView.allowContextMenu = false;
    }

    /// <summary>
    /// Reads the setting again on each call, so a folder listing uses whatever mode the loader
    /// holds at that moment.
    /// </summary>
    private PhotoBoxSettings GetSortMode()
    {
        return ImageLoader.GetInstance().GetSortMode();
    }

    /// <summary>
    /// Adds a listener without a lock. It combines the listener with the value last read, and
    /// CompareExchange installs the result only if the field still holds that value. Otherwise the
    /// loop retries against the newer delegate, so concurrent adds are not lost.
    /// </summary>
    public void AddStatusListener(Action<string> listener)
    {
        Action<string> previous;
        Action<string> current = this.statusChanged;
        do
        {
            previous = current;
            Action<string> combined = (Action<string>)Delegate.Combine(previous, listener);
            current = Interlocked.CompareExchange<Action<string>>(ref this.statusChanged, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Same retry loop for removal. Delegate.Remove drops the last matching entry, returns the list
    /// unchanged if the listener is absent, and yields null once the last listener is gone.
    /// </summary>
    public void RemoveStatusListener(Action<string> listener)
    {
        Action<string> previous;
        Action<string> current = this.statusChanged;
        do
        {
            previous = current;
            Action<string> remaining = (Action<string>)Delegate.Remove(previous, listener);
            current = Interlocked.CompareExchange<Action<string>>(ref this.statusChanged, remaining, previous);
        } while (previous != current);
    }

    /// <summary>
    /// Hides Control.Refresh with new, so only calls made through a FolderBrowserForm reference
    /// rebuild the tree. A call through a Control or Form reference runs the base repaint instead.
    /// </summary>
    public new void Refresh()
    {
        this.RebuildTree();
    }

    private void TreeView_DragDrop(object sender, DragEventArgs e)
    {
        if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            string[] paths = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            if (paths != null)
            {
                // Each dropped path has its environment variables expanded and is shown in turn,
                // so one drop can load several folders and add several file nodes.
                foreach (string path in paths)
                {
                    this.ShowPath(Environment.ExpandEnvironmentVariables(path));
                }
            }
        }
    }

    private void TreeView_DragEnter(object sender, DragEventArgs e)
    {
        // Sets the shell drop description: a link image plus a message template whose replacement
        // token is also read from resources.
        e.DropImageType = DropImageType.Link;
        e.Message = string.Format(ResourceStrings.K(1220995544), Array.Empty<object>());
        e.MessageReplacementToken = ResourceStrings.K(1220993201);
    }

    private void TreeView_DragOver(object sender, DragEventArgs e)
    {
        // Any exception while reading the drag data leaves e.Effect as it was.
        try
        {
            if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] paths = e.Data.GetData(DataFormats.FileDrop, false) as string[];

                if (paths != null)
                {
                    string firstPath = paths[0];

                    // Prefers Copy when the source allows it, since the drop only shows the paths,
                    // and falls back to Move. Either one is enough to let the drop happen.
                    if ((e.AllowedEffect & DragDropEffects.Copy) != DragDropEffects.Copy)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }
        catch
        {
            return;
        }
    }

    /// <summary>
    /// Selects an item after reloading its parent. OpenFolder rebuilds the tree, and then only
    /// top-level nodes and the direct children of top-level folder nodes are searched. Titles hold
    /// FullName, so path must match exactly: for C:\a\b.jpg, OpenFolder(C:\a) builds a root titled
    /// C:\a, and its child titled C:\a\b.jpg is the match.
    /// </summary>
    public void RevealPath(string path)
    {
        string directoryName = Path.GetDirectoryName(path);
        this.OpenFolder(directoryName);
        foreach (NavItem node in this.treeView.Nodes)
        {
            ImageEntry entry = node.GetData() as ImageEntry;
            if (entry.Source == ImageSource.Folder)
            {
                foreach (NavItem child in node.GetChildren())
                {
                    if ((child.GetData() as ImageEntry).Title == path)
                    {
                        this.treeView.SelectNode(node);
                        this.treeView.SelectNode(child);
                        this.treeView.ScrollToSelection();
                        break;
                    }
                }
            }
            else
            {
                if (entry.Title == path)
                {
                    this.treeView.SelectNode(node);
                    this.treeView.ScrollToSelection();
                    break;
                }
            }
        }
    }

    public void OpenFolder(string folder)
    {
        // A missing or empty path is reported in a message box together with the Directory.Exists
        // result, and leaves the tree and currentFolder untouched.
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
        {
            MessageBox.Show($"{folder}{ResourceStrings.K(1220996669)}{Directory.Exists(folder)}");
        }
        else
        {
            this.currentFolder = folder;
            // Clearing before LoadFolder leaves its pruning loop nothing to examine, so the new
            // folder becomes the only top-level node.
            this.treeView.Nodes.Clear();
            GC.Collect();
            // BeginUpdate/EndUpdate bracket the reload as a pair; an exception thrown between them
            // would skip EndUpdate.
            this.treeView.BeginUpdate();
            this.LoadFolder(folder);
            this.treeView.EndUpdate();
            this.treeView.Select();
        }
    }

    /// <summary>
    /// Reloads currentFolder from disk while keeping the user's place. It captures the selected
    /// node paths and their expanded state, rebuilds the tree, and then looks each path up again
    /// with FindByPath.
    /// </summary>
    public void RebuildTree()
    {
        if (!string.IsNullOrEmpty(this.currentFolder) && Directory.Exists(this.currentFolder))
        {
            // Keyed by path, so a node that appears twice in SelectedNodes is stored once. The
            // value records whether that node was expanded.
            Dictionary<string, bool> selectedPaths = new Dictionary<string, bool>();
            if (this.treeView.SelectedNodes != null)
            {
                if (this.treeView.SelectedNodes.Any())
                {
                    foreach (NavItem node in this.treeView.SelectedNodes)
                    {
                        if (!selectedPaths.ContainsKey(node.GetPath()))
                        {
                            selectedPaths.Add(node.GetPath(), node.GetExpanded());
                        }
                    }
                }
            }
            this.treeView.SelectedNodes.Clear();
            this.treeView.Nodes.Clear();
            GC.Collect();
            this.treeView.BeginUpdate();
            this.LoadFolder(this.currentFolder);
            this.treeView.EndUpdate();
            this.treeView.Select();
            if (selectedPaths.Count > 0)
            {
                foreach (KeyValuePair<string, bool> selected in selectedPaths)
                {
                    // Only paths that FindByPath finds in the freshly built tree are re-expanded
                    // and reselected. For each path that no longer exists, LoadImageFile is called
                    // with null.
                    NavItem restored = this.treeView.FindByPath(selected.Key);
                    if (restored != null)
                    {
                        if (selected.Value)
                        {
                            restored.SetExpanded(true);
                        }
                        this.treeView.SelectNode(restored);
                    }
                    else
                    {
                        ImageLoader.GetInstance().LoadImageFile(null);
                    }
                }
                this.treeView.ScrollToSelection();
            }
        }
    }

    /// <summary>
    /// Invoke runs ApplyHighlight on the UI thread and waits for it. Nothing happens before the
    /// form's handle exists or when node is null, and any exception from the marshalled call is
    /// swallowed.
    /// </summary>
    public void ApplyNodeColor(NavItem node, Color color, bool highlighted)
    {
        FolderBrowserForm.NodeHighlighter highlighter = new FolderBrowserForm.NodeHighlighter();
        highlighter.Highlighted = highlighted;
        highlighter.Node = node;
        highlighter.NodeColor = color;
        highlighter.Owner = this;
        if (base.Created)
        {
            if (highlighter.Node != null)
            {
                try
                {
                    base.Invoke(new MethodInvoker(highlighter.ApplyHighlight));
                }
                catch
                {
                }
            }
        }
    }

    private void TreeView_SelectionChanged(object sender, EventArgs e)
    {
        // Selection changes made while Ctrl, Shift or another modifier key is held are ignored, so
        // clicking to build a multi-selection does not load each clicked item.
        if (!(Control.ModifierKeys > Keys.None))
        {
            NodeTreeView tree = sender as NodeTreeView;
            if (this.suppressNextSelection)
            {
                this.suppressNextSelection = false;
            }
            else
            {
                var selectedNodes = tree.SelectedNodes;
                if (selectedNodes != null)
                {
                    if (selectedNodes.Any())
                    {
                        // Only the last node in SelectedNodes drives the viewer. A file node loads
                        // its image, and a folder node passes its children to ShowEventItems.
                        NavItem node = selectedNodes.Last();
                        ImageEntry entry = node.GetData() as ImageEntry;
                        if (entry.Source == ImageSource.File)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // A failed load moves the node into the Error group and repaints the
                            // tree. A later successful load of the same node returns it to Normal.
                            if (!ImageLoader.GetInstance().LoadImageFile(entry.Title))
                            {
                                node.Group = ItemGroup.Error;
                                this.treeView.Invalidate();
                            }
                            else
                            {
                                if (node.Group == ItemGroup.Error)
                                {
                                    node.Group = ItemGroup.Normal;
                                    this.treeView.Invalidate();
                                }
                            }
                            // The cursor is restored only on a normal return; an exception from
                            // LoadImageFile would leave the wait cursor showing.
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            ImageLoader.GetInstance().ShowEventItems(node.GetChildren());
                        }
                    }
                }
            }
        }
    }

    private void TreeView_NodeExpanded(object sender, EventArgs e)
    {
        if (isBulkExpanding) return; // ignore auto-expand triggered during bulk operation
        // The sender is the expanded NavItem itself, not the tree.
        NavItem node = sender as NavItem;
        if ((node.GetData() as ImageEntry).Source == ImageSource.Folder)
        {
            this.treeView.BeginUpdate();
            // Fills any still-empty child folder nodes of the expanded folder, so the level below
            // the visible one is already loaded before the user expands it.
            this.LoadChildFolders(node.GetChildren());
            this.treeView.EndUpdate();
        }
        // The expanded node is selected whether or not it is a folder.
        this.treeView.SelectNode(node);
    }

    private void TreeView_NodeCollapsed(object sender, EventArgs e)
    {
        // Collapsing any node clears the item display by passing null.
        ImageLoader.GetInstance().ShowEventItems(null);
    }

    /// <summary>
    /// Adds folder as a new top-level node while pruning the existing top level. File nodes whose
    /// file is gone are removed, a folder node for this same folder is removed so it can be
    /// rebuilt, and every other folder node is collapsed and kept. Disk errors are caught and
    /// reported as status text instead of being thrown.
    /// </summary>
    private void LoadFolder(string folder)
    {
        if (Directory.Exists(folder))
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                if (directoryInfo.Exists)
                {
                    // Walks from the end so that RemoveItem does not shift nodes that are still to
                    // be visited.
                    for (int i = this.treeView.Nodes.Count - 1; i >= 0; i--)
                    {
                        NavItem node = this.treeView.Nodes[i];
                        ImageEntry entry = node.GetData() as ImageEntry;
                        if (entry.Source == ImageSource.File)
                        {
                            if (!File.Exists(entry.Title))
                            {
                                this.treeView.Nodes.RemoveItem(node);
                            }
                        }
                        else if (entry.Source == ImageSource.Folder)
                        {
                            // Treats a trailing directory separator on either side as the same
                            // folder. For example, a title of C:\a matches a FullName of C:\a\,
                            // and the reverse also matches.
                            if (!(entry.Title == directoryInfo.FullName) && !(entry.Title == directoryInfo.FullName + Path.DirectorySeparatorChar) && !(entry.Title + Path.DirectorySeparatorChar == directoryInfo.FullName))
                            {
                                node.SetExpanded(false);
                            }
                            else
                            {
                                this.treeView.Nodes.RemoveItem(node);
                            }
                        }
                    }
                    // Depth 2 fills this folder and its direct subfolders with files and folders,
                    // and adds the next level of folder nodes empty.
                    this.AddFolderNode(directoryInfo, this.treeView.Nodes, 2);
                    isBulkExpanding = true;
                    // Only nodes titled exactly with FullName are expanded, and this includes the
                    // node just added.
                    foreach (NavItem rootNode in this.treeView.Nodes)
                    {
                        ImageEntry rootEntry = rootNode.GetData() as ImageEntry;
                        if (rootEntry.Source == ImageSource.Folder && rootEntry.Title == directoryInfo.FullName)
                        {
                            rootNode.SetExpanded(true);
                        }
                    }
                    isBulkExpanding = false;
                    this.statusChanged?.Invoke(ResourceStrings.K(1220996628));
                }
                else
                {
                    // Reached only when the folder vanished between the two existence checks.
                    this.statusChanged?.Invoke(ResourceStrings.K(1220996709) + folder + ResourceStrings.K(1220996720));
                }
            }
            catch (Exception ex)
            {
                this.statusChanged?.Invoke(ResourceStrings.K(1220996687) + ex.Message + ResourceStrings.K(1220996782));
            }
        }
    }

    /// <summary>
    /// Appends a folder node to target. While depth is still non-negative after the decrement, it
    /// lists the folder's supported files and then its subfolders at one less depth. A call with
    /// depth d fills d levels and leaves the folder nodes of the level below empty. For example, 2
    /// fills the folder and its subfolders, and 0 adds just the node.
    /// </summary>
    private void AddFolderNode(DirectoryInfo folder, ItemList<NavItem> target, int depth)
    {
        ImageEntry entry = new ImageEntry
        {
            Source = ImageSource.Folder,
            Title = folder.FullName
        };
        NavItem folderNode = new NavItem(folder.Name);
        folderNode.SetData(entry);
        // Image 0 is the folder's hover icon and image 1 its normal icon.
        folderNode.SetHoverIcon((Bitmap)this.imageList.Images[0]);
        folderNode.SetIcon((Bitmap)this.imageList.Images[1]);
        target.Add(folderNode);
        depth--;
        if (depth >= 0)
        {
            FileInfo[] files = null;
            try
            {
                // A listing failure, such as denied access, is swallowed. That leaves files null,
                // and the folder is shown without file children.
                files = folder.GetFiles();
                // Settings values below Natural sort through ModeComparer with the current mode;
                // any higher value falls back to FileInfoComparer.
                if (this.GetSortMode() < PhotoBoxSettings.Natural)
                {
                    Array.Sort(files, new ModeComparer(this.GetSortMode()));
                }
                else
                {
                    Array.Sort(files, new FileInfoComparer());
                }
            }
            catch
            {
            }
            if (files != null)
            {
                foreach (FileInfo fileInfo in files)
                {
                    string extension = fileInfo.Extension.ToLower();
                    // The lower-cased extension, with the same resource string added on both
                    // sides, must occur in supportedExtensions. Files failing this test get no
                    // node.
                    if (this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + extension + ResourceStrings.K(1220996743)))
                    {
                        ImageEntry fileEntry = new ImageEntry
                        {
                            Source = ImageSource.File,
                            Title = fileInfo.FullName
                        };
                        // The label drops the extension. The extension instead selects the color
                        // set and label in ApplyFileStyle.
                        NavItem fileNode = new NavItem(Path.GetFileNameWithoutExtension(fileInfo.Name));
                        fileNode.SetData(fileEntry);
                        this.ApplyFileStyle(fileNode, extension);
                        folderNode.GetChildren().Add(fileNode);
                    }
                }
            }
            DirectoryInfo[] subfolders = null;
            try
            {
                subfolders = folder.GetDirectories();
                if (this.GetSortMode() < PhotoBoxSettings.Natural)
                {
                    Array.Sort(subfolders, new ModeComparer(this.GetSortMode()));
                }
                else
                {
                    Array.Sort(subfolders, new FileInfoComparer());
                }
            }
            catch
            {
            }
            if (subfolders != null)
            {
                foreach (DirectoryInfo directoryInfo in subfolders)
                {
                    // Folders flagged by IsHiddenSystemFolder are left out, together with
                    // everything under them.
                    if (!this.IsHiddenSystemFolder(directoryInfo))
                    {
                        this.AddFolderNode(directoryInfo, folderNode.GetChildren(), depth);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Populates each folder node in nodes that has no children yet, using the same listing,
    /// sorting and extension filter as AddFolderNode. For such a folder X, X's own files and
    /// subfolders are listed, and each subfolder is added at depth 2, so two more levels below X
    /// are filled as well. A folder that is empty on disk stays childless and is listed again on
    /// every later pass.
    /// </summary>
    private void LoadChildFolders(ItemList<NavItem> nodes)
    {
        foreach (NavItem node in nodes)
        {
            ImageEntry entry = node.GetData() as ImageEntry;
            if (entry.Source == ImageSource.Folder && !node.GetChildren().Any())
            {
                // entry.Title holds the FullName of the folder, so this DirectoryInfo points back
                // at the same folder.
                DirectoryInfo directoryInfo = new DirectoryInfo(entry.Title);
                FileInfo[] files = null;
                try
                {
                    files = directoryInfo.GetFiles();
                    if (this.GetSortMode() < PhotoBoxSettings.Natural)
                    {
                        Array.Sort(files, new ModeComparer(this.GetSortMode()));
                    }
                    else
                    {
                        Array.Sort(files, new FileInfoComparer());
                    }
                }
                catch
                {
                }
                if (files != null)
                {
                    foreach (FileInfo fileInfo in files)
                    {
                        string extension = fileInfo.Extension.ToLower();
                        if (this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + extension + ResourceStrings.K(1220996743)))
                        {
                            var fileEntry = new ImageEntry
                            {
                                Source = ImageSource.File,
                                Title = fileInfo.FullName
                            };
                            var fileNode = new NavItem(Path.GetFileNameWithoutExtension(fileInfo.Name));
                            this.ApplyFileStyle(fileNode, extension);
                            fileNode.SetData(fileEntry);
                            node.GetChildren().Add(fileNode);
                        }
                    }
                }
                DirectoryInfo[] subfolders = null;
                try
                {
                    subfolders = directoryInfo.GetDirectories();
                    if (this.GetSortMode() < PhotoBoxSettings.Natural)
                    {
                        Array.Sort(subfolders, new ModeComparer(this.GetSortMode()));
                    }
                    else
                    {
                        Array.Sort(subfolders, new FileInfoComparer());
                    }
                }
                catch
                {
                }
                if (subfolders != null)
                {
                    foreach (DirectoryInfo subfolder in subfolders)
                    {
                        if (!this.IsHiddenSystemFolder(subfolder))
                        {
                            this.AddFolderNode(subfolder, node.GetChildren(), 2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A directory is loaded as a new top-level folder beside those already present. A file is
    /// selected if it is already a top-level node, or else added at the top when its extension is
    /// supported.
    /// </summary>
    public void ShowPath(string path)
    {
        this.treeView.BeginUpdate();

        NavItem found = null;
        if (Directory.Exists(path))
        {
            // Unlike OpenFolder, this neither clears the tree nor changes currentFolder, so
            // RebuildTree still reloads the earlier folder.
            this.LoadFolder(path);
            foreach (NavItem node in this.treeView.Nodes)
            {
                // The match is an exact string compare against FullName, so a relative path loads
                // the folder but leaves nothing selected.
                if ((node.GetData() as ImageEntry).Title == path)
                {
                    found = node;
                    break;
                }
            }
        }
        else
        {
            bool selected = false;
            foreach (NavItem node in this.treeView.Nodes)
            {
                if ((node.GetData() as ImageEntry).Title == path)
                {
                    selected = true;
                    // An existing top-level node with this title is selected without scrolling.
                    this.treeView.SelectNode(node);
                    break;
                }
            }
            if (!selected)
            {
                FileInfo fileInfo = new FileInfo(path);
                if (this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + fileInfo.Extension.ToLower() + ResourceStrings.K(1220996743)))
                {
                    ImageEntry entry = new ImageEntry
                    {
                        Source = ImageSource.File,
                        Title = fileInfo.FullName
                    };
                    // Top-level file nodes keep the extension in their label and take the icon
                    // from ShellNative.GetFileIconBitmap, or image 2 when that is null. They get
                    // no ApplyFileStyle colors.
                    NavItem fileNode = new NavItem(Path.GetFileName(fileInfo.Name));
                    fileNode.SetIcon(ShellNative.GetFileIconBitmap(fileInfo.Name, false));
                    if (fileNode.GetIcon() == null)
                    {
                        fileNode.SetIcon((Bitmap)this.imageList.Images[2]);
                    }
                    fileNode.SetData(entry);
                    // Inserted at index 0 so it sits above the folder nodes. LoadFolder later
                    // removes it if the file no longer exists.
                    this.treeView.Nodes.Insert(0, fileNode);
                    found = fileNode;
                }
            }
        }
        if (found != null)
        {
            this.treeView.SelectNode(found);
            this.treeView.ScrollToSelection();
        }
        this.treeView.EndUpdate();
    }

    /// <summary>
    /// Gives a file node a named color set and a label chosen by its extension, which callers pass
    /// already lower-cased and which is compared against resource strings. In every branch, the
    /// label's third argument names the color set registered just before it. Several extensions
    /// share a branch, and a null or unmatched extension gets the gray-on-gainsboro default.
    /// </summary>
    private void ApplyFileStyle(NavItem node, string extension)
    {
        if (extension != null)
        {
            if (extension == ResourceStrings.K(1220993396) || extension == ResourceStrings.K(1220993476) || extension == ResourceStrings.K(1220993520))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996840), Color.Yellow, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996859), ResourceStrings.K(1220997360), ResourceStrings.K(1220996840));
                return;
            }
            if (extension == ResourceStrings.K(1220993337))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996815), Color.Green, Color.Gainsboro);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996830), ResourceStrings.K(1220995233), ResourceStrings.K(1220996815));
                return;
            }
            if (extension == ResourceStrings.K(1220993467))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996898), Color.Blue, Color.Gainsboro);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996925), ResourceStrings.K(1220996865), ResourceStrings.K(1220996898));
                return;
            }
            if (extension == ResourceStrings.K(1220993420) || extension == ResourceStrings.K(1220993500))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996875), Color.Purple, Color.Gainsboro);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996890), ResourceStrings.K(1220996974), ResourceStrings.K(1220996875));
                return;
            }
            if (extension == ResourceStrings.K(1220996751))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996979), Color.BlueViolet, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996930), ResourceStrings.K(1220996950), ResourceStrings.K(1220996979));
                return;
            }
            if (extension == ResourceStrings.K(1220994592))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996952), Color.Brown, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220997034), ResourceStrings.K(1220997049), ResourceStrings.K(1220996952));
                return;
            }
            if (extension == ResourceStrings.K(1220993401))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996994), Color.Orange, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220997022), ResourceStrings.K(1220997103), ResourceStrings.K(1220996994));
                return;
            }
            if (extension == ResourceStrings.K(1220996752))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220997106), Color.BurlyWood, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220997068), ResourceStrings.K(1220997075), ResourceStrings.K(1220997106));
                return;
            }
            // Gets the same BurlyWood colors as the previous branch, but under separate color set
            // and label names.
            if (extension == ResourceStrings.K(1220996836))
            {
                node.GetPainter().AddColorSet(ResourceStrings.K(1220996132), Color.BurlyWood, Color.Black);
                node.GetLayout().AddLabel(ResourceStrings.K(1220996150), ResourceStrings.K(1220996101), ResourceStrings.K(1220996132));
                return;
            }
        }
        node.GetPainter().AddColorSet(ResourceStrings.K(1220996110), Color.Gray, Color.Gainsboro);
        node.GetLayout().AddLabel(ResourceStrings.K(1220996123), ResourceStrings.K(1220996201), ResourceStrings.K(1220996110));
    }

    /// <summary>
    /// A drive root, whose Parent is null, never counts. For other folders, FileAttributes.ToString
    /// lists the set flags by name, so the test is a substring match on two names read from
    /// resources, and both must be present.
    /// </summary>
    private bool IsHiddenSystemFolder(DirectoryInfo folder)
    {
        bool result;
        if (folder.Parent == null)
        {
            result = false;
        }
        else
        {
            string attributes = folder.Attributes.ToString();
            if (attributes.Contains(ResourceStrings.K(1220996221)) && attributes.Contains(ResourceStrings.K(1220996160)))
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }


    /// <summary>
    /// Disposing components also releases imageList, which InitializeComponent created inside that
    /// container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the tree, which fills the form, and loads imageList from the form's resource stream.
    /// Only images 0 and 1 get key names, while index 2 is used as the fallback file icon in
    /// ShowPath. The form docks to the left zone by default.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FolderBrowserForm));
        this.treeView = new NodeTreeView();
        this.imageList = new ImageList(this.components);
        base.SuspendLayout();
        this.treeView.AllowDrop = true;
        this.treeView.NodeComparer = null;
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.Location = new Point(0, 25);
        this.treeView.MaxDragScrollStep = 20;
        this.treeView.Name = ResourceStrings.K(1220996183);
        this.treeView.ShowIcons = true;
        this.treeView.MultiSelect = true;
        this.treeView.Size = new Size(260, 563);
        this.treeView.TabIndex = 2;
        this.treeView.Text = ResourceStrings.K(1220996258);
        this.imageList.ColorDepth = ColorDepth.Depth32Bit;
        this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(ResourceStrings.K(1220996281));
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, ResourceStrings.K(1220996252));
        this.imageList.Images.SetKeyName(1, ResourceStrings.K(1220996331));
        base.AutoScaleDimensions = new SizeF(7f, 17f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.treeView);
        base.DefaultZone = DockZone.Left;
        base.Title = ResourceStrings.K(1220996297);
        base.Name = ResourceStrings.K(1220996312);
        base.Size = new Size(260, 588);
        base.Controls.SetChildIndex(this.treeView, 0);
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Carries the arguments of ApplyNodeColor into a parameterless method, so that Invoke can run
    /// it through a MethodInvoker.
    /// </summary>
    private sealed class NodeHighlighter
    {
        public bool Highlighted;

        public NavItem Node;

        public Color NodeColor;

        public FolderBrowserForm Owner;

        internal void ApplyHighlight()
        {
            // A highlighted node takes the current theme palette's border color and NodeColor is
            // ignored; otherwise NodeColor is applied. Either way the whole tree is invalidated so
            // it repaints.
            if (this.Highlighted)
            {
                this.Node.SetColor(ThemeProvider.Current().GetPalette().BorderColor());
            }
            else
            {
                this.Node.SetColor(this.NodeColor);
            }
            this.Owner.treeView.Invalidate();
        }
    }
}
