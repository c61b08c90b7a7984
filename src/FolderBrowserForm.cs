using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Side panel that lists a folder as a tree of subfolders and supported image files, loading deeper
/// levels lazily when a folder node is expanded.
/// </summary>
public sealed class FolderBrowserForm : BaseForm
{
    /// <summary>
    /// Extension list searched with delimiter-wrapped lookups, so each entry is matched whole
    /// rather than as a substring of another extension.
    /// </summary>
    private readonly string supportedExtensions;

    /// <summary>
    /// Last folder opened; RebuildTree reloads from this and does nothing while it is null, empty
    /// or no longer exists.
    /// </summary>
    private string currentFolder;

    /// <summary>
    /// One-shot flag: when set, the next selection change is swallowed and the flag is cleared.
    /// Nothing in this file sets it.
    /// </summary>
    private bool suppressNextSelection;
    /// <summary>
    /// Set while LoadFolder expands root folder nodes, so TreeView_NodeExpanded does not load
    /// children again in the middle of that loop.
    /// </summary>
    private bool isBulkExpanding; // true trong lúc expand/collapse bulk (tránh nested invoke)

    private Action<string> statusChanged;

    private IContainer components;

    private NodeTreeView treeView;

    private ImageList imageList;

    public FolderBrowserForm()
    {
        this.supportedExtensions = ResourceStrings.K(1220995410);
        this.InitializeComponent();
        this.DoubleBuffered = true;
        this.treeView.DragDrop += this.TreeView_DragDrop;
        this.treeView.DragEnter += this.TreeView_DragEnter;
        this.treeView.DragOver += this.TreeView_DragOver;
        this.treeView.ChildrenRemoved += this.TreeView_NodeExpanded;
        this.treeView.Collapsed += this.TreeView_SelectionReset;
        this.treeView.SelectionChanged += this.TreeView_SelectionChanged;
        this.treeView.allowContextMenu = false;
    }

    private PhotoBoxSettings GetPhotoBoxSettings()
    {
        return ImageLoader.GetInstance().GetPhotoBoxSettings();
    }

    /// <summary>
    /// Lock-free add: retries the compare-exchange until no other thread has replaced the delegate
    /// between the read and the write, so concurrent adds are not lost.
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
    /// Lock-free remove with the same retry loop; removing a listener that was never added leaves
    /// the delegate unchanged.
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
    /// Hides Control.Refresh so a refresh reloads the folder tree and keeps selected and expanded
    /// items, rather than only repainting.
    /// </summary>
    public new void Refresh()
    {
        this.RebuildTree();
    }

    private void TreeView_DragDrop(object sender, DragEventArgs e)
    {
        // Only file-list drops are handled; any other data format is ignored.
        bool flag = e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop);
        if (!flag)
        {
            string[] array = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            if (array != null)
            {
                string[] array2 = array;
                for (int i = 0; i < array2.Length; i++)
                {
                    string text = array2[i];
                    // Each dropped path has environment variables expanded before being shown, and
                    // each one is shown in turn, so after several dropped items the last one ends
                    // up selected.
                    this.ShowPath(Environment.ExpandEnvironmentVariables(text));
                }
            }
        }
    }

    private void TreeView_DragEnter(object sender, DragEventArgs e)
    {
        e.DropImageType = DropImageType.Link;
        e.Message = string.Format(ResourceStrings.K(1220995544), Array.Empty<object>());
        e.MessageReplacementToken = ResourceStrings.K(1220993201);
    }

    /// <summary>
    /// Sets the drop effect only; any exception while reading the drag data leaves the effect
    /// unchanged instead of breaking the drag.
    /// </summary>
    private void TreeView_DragOver(object sender, DragEventArgs e)
    {
        try
        {
            bool flag = e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop);
            if (!flag)
            {
                object data = e.Data.GetData(DataFormats.FileDrop, false);
                string[] array = data as string[];

                bool flag2 = array == null;

                if (!flag2)
                {
                    string[] array2 = array;

                    // Reads the first path only and never uses it. An empty file list throws here
                    // and is caught below, so no effect is set.
                    string text = array2[0];

                    // Prefers Copy when the source allows it, since the drop only shows the paths,
                    // and falls back to Move. Either one is enough to let the drop happen.
                    bool flag3 = (e.AllowedEffect & DragDropEffects.Copy) != DragDropEffects.Copy;
                    if (flag3)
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
    /// Opens the file's parent folder, then selects the matching node, looking at top-level file
    /// nodes and the direct children of top-level folder nodes.
    /// </summary>
    public void RevealPath(string path)
    {
        string directoryName = Path.GetDirectoryName(path);
        this.OpenFolder(directoryName);
        using (IEnumerator<NavItem> enumerator = this.treeView.Nodes.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                NavItem node = enumerator.Current;
                ImageEntry entry = node.GetData() as ImageEntry;
                // Assumes every node holds an ImageEntry. A node without one would throw a
                // NullReferenceException here.
                bool flag = entry.Source == ImageSource.Folder;
                if (flag)
                {
                    foreach (NavItem child in node.GetChildren())
                    {
                        bool flag2 = (child.GetData() as ImageEntry).Title == path;
                        if (flag2)
                        {
                            this.treeView.SelectNode(node);
                            this.treeView.SelectNode(child);
                            this.treeView.ScrollToSelection();
                            // This break only leaves the inner child loop; the scan over the
                            // remaining top-level nodes goes on.
                            break;
                        }
                    }
                }
                else
                {
                    bool flag3 = entry.Title == path;
                    if (flag3)
                    {
                        this.treeView.SelectNode(node);
                        this.treeView.ScrollToSelection();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears and reloads the whole tree from the given folder. A bad path only shows a message box
    /// and leaves the current tree and currentFolder as they are.
    /// </summary>
    public void OpenFolder(string folder)
    {
        bool flag = string.IsNullOrEmpty(folder) || !Directory.Exists(folder);
        if (flag)
        {
            MessageBox.Show($"{folder}{ResourceStrings.K(1220996669)}{Directory.Exists(folder)}");
        }
        else
        {
            this.currentFolder = folder;
            // The old nodes are cleared before loading, so the stale-node pruning in LoadFolder
            // finds nothing to remove on this path.
            this.treeView.Nodes.Clear();
            GC.Collect();
            // aap/aaq bracket the reload as a pair; an exception thrown between them would skip
            // aaq.
            this.treeView.BeginUpdate();
            this.LoadFolder(folder);
            this.treeView.EndUpdate();
            this.treeView.Select();
        }
    }

    /// <summary>
    /// Reloads currentFolder and restores the previously selected nodes by path, re-expanding the
    /// ones that were expanded.
    /// </summary>
    public void RebuildTree()
    {
        bool flag = string.IsNullOrEmpty(this.currentFolder) || !Directory.Exists(this.currentFolder);
        if (!flag)
        {
            // Path to expanded state. The ContainsKey check below keeps the first entry, so
            // duplicate paths in the selection do not throw.
            Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
            bool flag2 = this.treeView.SelectedNodes != null;
            if (flag2)
            {
                bool flag3 = Enumerable.Any<NavItem>(this.treeView.SelectedNodes);
                if (flag3)
                {
                    using (IEnumerator<NavItem> enumerator = this.treeView.SelectedNodes.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            NavItem node = enumerator.Current;
                            bool flag4 = dictionary.ContainsKey(node.GetPath());
                            if (!flag4)
                            {
                                dictionary.Add(node.GetPath(), node.GetExpanded());
                            }
                        }
                    }
                }
            }
            // The selection is cleared before the nodes so it does not keep pointing at nodes that
            // have been removed.
            this.treeView.SelectedNodes.Clear();
            this.treeView.Nodes.Clear();
            GC.Collect();
            this.treeView.BeginUpdate();
            this.LoadFolder(this.currentFolder);
            this.treeView.EndUpdate();
            this.treeView.Select();
            bool flag5 = dictionary.Count > 0;
            if (flag5)
            {
                using (Dictionary<string, bool>.Enumerator enumerator2 = dictionary.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        KeyValuePair<string, bool> keyValuePair = enumerator2.Current;
                        // Finds the node again by path in the new tree. A path that no longer
                        // exists is treated as a lost selection, and the loader is called with
                        // null.
                        NavItem restored = this.treeView.FindByPath(keyValuePair.Key);
                        bool flag6 = restored != null;
                        if (flag6)
                        {
                            bool value = keyValuePair.Value;
                            if (value)
                            {
                                // Expanding a folder node here raises NodeExpanded, which loads
                                // that folder's children before the node is selected.
                                restored.SetExpanded(true);
                            }
                            this.treeView.SelectNode(restored);
                        }
                        else
                        {
                            ImageLoader.GetInstance().TryLoadImage(null);
                        }
                    }
                }
                this.treeView.ScrollToSelection();
            }
        }
    }

    /// <summary>
    /// Marshals the colour change to the UI thread. It does nothing before the handle exists or
    /// when node is null, and any invoke failure, such as during disposal, is swallowed.
    /// </summary>
    public void ApplyNodeColor(NavItem node, Color color, bool highlighted)
    {
        FolderBrowserForm.NodeHighlighter highlighter = new FolderBrowserForm.NodeHighlighter();
        highlighter.Highlighted = highlighted;
        highlighter.Node = node;
        highlighter.NodeColor = color;
        highlighter.Owner = this;
        bool created = base.Created;
        if (created)
        {
            bool flag = highlighter.Node != null;
            if (flag)
            {
                try
                {
                    // Invoke is synchronous, so the highlighter's fields are read before this
                    // method returns.
                    base.Invoke(new MethodInvoker(highlighter.ApplyHighlight));
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Opens the last selected image. The handler is skipped while any modifier key is held, so
    /// Ctrl or Shift multi-selection does not load every node it passes.
    /// </summary>
    private void TreeView_SelectionChanged(object sender, EventArgs e)
    {
        bool flag = Control.ModifierKeys > Keys.None;
        if (!flag)
        {
            NodeTreeView tree = sender as NodeTreeView;
            bool flag2 = this.suppressNextSelection;
            if (flag2)
            {
                this.suppressNextSelection = false;
            }
            else
            {
                var selectedNodes = tree.SelectedNodes;
                bool flag3 = selectedNodes != null;
                if (flag3)
                {
                    bool flag4 = Enumerable.Any<NavItem>(selectedNodes);
                    if (flag4)
                    {
                        // The last node in the selection is taken as the one just clicked.
                        NavItem node = Enumerable.Last<NavItem>(selectedNodes);
                        ImageEntry entry = node.GetData() as ImageEntry;
                        bool flag5 = entry.Source == ImageSource.File;
                        if (flag5)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // Marks the node as Error when loading fails, and clears an earlier
                            // Error mark once a later load succeeds; the tree is repainted only
                            // when the group changes.
                            bool flag6 = !ImageLoader.GetInstance().TryLoadImage(entry.Title);
                            if (flag6)
                            {
                                node.Group = ItemGroup.Error;
                                this.treeView.Invalidate();
                            }
                            else
                            {
                                bool flag7 = node.Group == ItemGroup.Error;
                                if (flag7)
                                {
                                    node.Group = ItemGroup.Normal;
                                    this.treeView.Invalidate();
                                }
                            }
                            // The cursor is restored only on a normal return; an exception from
                            // TryLoadImage would leave the wait cursor showing.
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            // Selecting a folder passes its child nodes to the loader instead of
                            // opening an image.
                            ImageLoader.GetInstance().RaiseNotification(node.GetChildren());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// On expanding a folder, each child folder that has no nodes yet is filled in, so the level
    /// below is ready before the user gets to it.
    /// </summary>
    private void TreeView_NodeExpanded(object sender, EventArgs e)
    {
        if (isBulkExpanding) return; // ignore auto-expand triggered during bulk operation
        NavItem node = sender as NavItem;
        bool flag = (node.GetData() as ImageEntry).Source == ImageSource.Folder;
        if (flag)
        {
            this.treeView.BeginUpdate();
            this.LoadChildFolders(node.GetChildren());
            this.treeView.EndUpdate();
        }
        this.treeView.SelectNode(node);
    }

    private void TreeView_SelectionReset(object sender, EventArgs e)
    {
        ImageLoader.GetInstance().RaiseNotification(null);
    }

    /// <summary>
    /// Merges a folder into the existing roots. File nodes whose files are gone are removed, the
    /// old root for this same folder is removed, and other folder roots are collapsed before the
    /// new root is added.
    /// </summary>
    private void LoadFolder(string folder)
    {
        bool flag = !Directory.Exists(folder);
        if (!flag)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                bool exists = directoryInfo.Exists;
                if (exists)
                {
                    // Loops backwards so removing a node does not shift the ones not yet visited.
                    for (int i = this.treeView.Nodes.Count - 1; i >= 0; i--)
                    {
                        NavItem node = this.treeView.Nodes[i];
                        ImageEntry entry = node.GetData() as ImageEntry;
                        bool flag2 = entry.Source == ImageSource.File;
                        if (flag2)
                        {
                            bool flag3 = !File.Exists(entry.Title);
                            if (flag3)
                            {
                                this.treeView.Nodes.i(node);
                            }
                        }
                        else if (entry.Source == ImageSource.Folder)
                        {
                            // A trailing separator is allowed on either side, so "C:\a" and
                            // "C:\a\" count as the same folder.
                            bool flag4 = !(entry.Title == directoryInfo.FullName) && !(entry.Title == directoryInfo.FullName + Path.DirectorySeparatorChar) && !(entry.Title + Path.DirectorySeparatorChar == directoryInfo.FullName);
                            if (flag4)
                            {
                                node.SetExpanded(false);
                            }
                            else
                            {
                                this.treeView.Nodes.i(node);
                            }
                        }
                    }
                    // Depth 2 loads the folder's files and two levels of subfolders; deeper levels
                    // are filled in later when expanded.
                    this.AddFolderNode(directoryInfo, this.treeView.Nodes, 2);
                    isBulkExpanding = true;
                    foreach (NavItem rootNode in this.treeView.Nodes)
                    {
                        ImageEntry rootEntry = rootNode.GetData() as ImageEntry;
                        bool flag5 = rootEntry.Source == ImageSource.Folder && rootEntry.Title == directoryInfo.FullName;
                        if (flag5)
                        {
                            rootNode.SetExpanded(true);
                        }
                    }
                    // Not reset in a finally block; an exception thrown in the loop above would
                    // leave the flag set, and NodeExpanded would be ignored from then on.
                    isBulkExpanding = false;
                    Action<string> action = this.statusChanged;
                    action?.Invoke(ResourceStrings.K(1220996628));
                }
                else
                {
                    Action<string> action2 = this.statusChanged;
                    action2?.Invoke(ResourceStrings.K(1220996709) + folder + ResourceStrings.K(1220996720));
                }
            }
            catch (Exception ex)
            {
                Action<string> action3 = this.statusChanged;
                action3?.Invoke(ResourceStrings.K(1220996687) + ex.Message + ResourceStrings.K(1220996782));
            }
        }
    }

    /// <summary>
    /// Adds one folder node. It lists files and subfolders while depth-1 is still at least 0, so
    /// depth 0 adds an empty folder node that gets filled when expanded.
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
        folderNode.SetHoverIcon((Bitmap)this.imageList.Images[0]);
        folderNode.SetIcon((Bitmap)this.imageList.Images[1]);
        target.W(folderNode);
        depth--;
        bool flag = depth >= 0;
        if (flag)
        {
            FileInfo[] array = null;
            try
            {
                array = folder.GetFiles();
                // Settings values below Natural sort through ModeComparer with the current mode;
                // any higher value falls back to FileInfoComparer.
                bool flag2 = this.GetPhotoBoxSettings() < PhotoBoxSettings.Natural;
                if (flag2)
                {
                    Array.Sort(array, new ModeComparer(this.GetPhotoBoxSettings()));
                }
                else
                {
                    Array.Sort(array, new FileInfoComparer());
                }
            }
            catch
            {
            }
            bool flag3 = array != null;
            if (flag3)
            {
                foreach (FileInfo fileInfo in array)
                {
                    string text = fileInfo.Extension.ToLower();
                    bool flag4 = this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + text + ResourceStrings.K(1220996743));
                    if (flag4)
                    {
                        ImageEntry fileEntry = new ImageEntry
                        {
                            Source = ImageSource.File,
                            Title = fileInfo.FullName
                        };
                        NavItem fileNode = new NavItem(Path.GetFileNameWithoutExtension(fileInfo.Name));
                        fileNode.SetData(fileEntry);
                        this.ApplyFileStyle(fileNode, text);
                        folderNode.GetChildren().W(fileNode);
                    }
                }
            }
            DirectoryInfo[] array2 = null;
            try
            {
                array2 = folder.GetDirectories();
                bool flag5 = this.GetPhotoBoxSettings() < PhotoBoxSettings.Natural;
                if (flag5)
                {
                    Array.Sort(array2, new ModeComparer(this.GetPhotoBoxSettings()));
                }
                else
                {
                    Array.Sort(array2, new FileInfoComparer());
                }
            }
            catch
            {
            }
            bool flag6 = array2 != null;
            if (flag6)
            {
                foreach (DirectoryInfo directoryInfo in array2)
                {
                    // Subfolders that are both hidden and system are skipped.
                    bool flag7 = !this.IsHiddenSystemFolder(directoryInfo);
                    if (flag7)
                    {
                        this.AddFolderNode(directoryInfo, folderNode.GetChildren(), depth);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills in only folder nodes that have no children yet, so a folder that was already loaded is
    /// never listed twice. A folder that is really empty is read again on every expand.
    /// </summary>
    private void LoadChildFolders(ItemList<NavItem> nodes)
    {
        foreach (NavItem node in nodes)
        {
            ImageEntry entry = node.GetData() as ImageEntry;
            bool flag = entry.Source != ImageSource.Folder || Enumerable.Any(node.GetChildren());
            if (!flag)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(entry.Title);
                FileInfo[] array = null;
                try
                {
                    array = directoryInfo.GetFiles();
                    bool flag2 = this.GetPhotoBoxSettings() < PhotoBoxSettings.Natural;
                    if (flag2)
                    {
                        Array.Sort(array, new ModeComparer(this.GetPhotoBoxSettings()));
                    }
                    else
                    {
                        Array.Sort(array, new FileInfoComparer());
                    }
                }
                catch
                {
                }
                bool flag3 = array != null;
                if (flag3)
                {
                    foreach (FileInfo fileInfo in array)
                    {
                        string text = fileInfo.Extension.ToLower();
                        bool flag4 = this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + text + ResourceStrings.K(1220996743));
                        if (flag4)
                        {
                            var fileEntry = new ImageEntry
                            {
                                Source = ImageSource.File,
                                Title = fileInfo.FullName
                            };
                            var fileNode = new NavItem(Path.GetFileNameWithoutExtension(fileInfo.Name));
                            this.ApplyFileStyle(fileNode, text);
                            fileNode.SetData(fileEntry);
                            node.GetChildren().W(fileNode);
                        }
                    }
                }
                DirectoryInfo[] array2 = null;
                try
                {
                    array2 = directoryInfo.GetDirectories();
                    bool flag5 = this.GetPhotoBoxSettings() < PhotoBoxSettings.Natural;
                    if (flag5)
                    {
                        Array.Sort(array2, new ModeComparer(this.GetPhotoBoxSettings()));
                    }
                    else
                    {
                        Array.Sort(array2, new FileInfoComparer());
                    }
                }
                catch
                {
                }
                bool flag6 = array2 != null;
                if (flag6)
                {
                    foreach (DirectoryInfo directoryInfo2 in array2)
                    {
                        bool flag7 = !this.IsHiddenSystemFolder(directoryInfo2);
                        if (flag7)
                        {
                            // A fixed depth of 2, so each expand also preloads grandchildren, a
                            // bit ahead of what is shown.
                            this.AddFolderNode(directoryInfo2, node.GetChildren(), 2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows a dropped or given path. A folder is merged in as a root; a supported file is selected
    /// if it is already a root, and otherwise inserted at the top.
    /// </summary>
    public void ShowPath(string path)
    {
        this.treeView.BeginUpdate();

        NavItem found = null;
        bool flag = Directory.Exists(path);
        if (flag)
        {
            this.LoadFolder(path);
            foreach (NavItem node in this.treeView.Nodes)
            {
                bool flag2 = (node.GetData() as ImageEntry).Title == path;
                if (flag2)
                {
                    found = node;
                    break;
                }
            }
        }
        else
        {
            bool flag3 = false;
            foreach (NavItem node2 in this.treeView.Nodes)
            {
                bool flag4 = (node2.GetData() as ImageEntry).Title == path;
                if (flag4)
                {
                    flag3 = true;
                    this.treeView.SelectNode(node2);
                    break;
                }
            }
            bool flag5 = !flag3;
            if (flag5)
            {
                FileInfo fileInfo = new FileInfo(path);
                bool flag6 = this.supportedExtensions.Contains(ResourceStrings.K(1220996743) + fileInfo.Extension.ToLower() + ResourceStrings.K(1220996743));
                if (flag6)
                {
                    ImageEntry entry = new ImageEntry
                    {
                        Source = ImageSource.File,
                        Title = fileInfo.FullName
                    };
                    // Unlike files under a folder, a loose file keeps its extension in the label
                    // and uses the shell icon instead of format colouring.
                    NavItem fileNode = new NavItem(Path.GetFileName(fileInfo.Name));
                    fileNode.SetIcon(ShellNative.GetFileIconBitmap(fileInfo.Name, false));
                    bool flag7 = fileNode.GetIcon() == null;
                    if (flag7)
                    {
                        // Falls back to an image-list icon when the shell gives none.
                        fileNode.SetIcon((Bitmap)this.imageList.Images[2]);
                    }
                    fileNode.SetData(entry);
                    this.treeView.Nodes.Insert(0, fileNode);
                    found = fileNode;
                }
            }
        }
        bool flag8 = found != null;
        if (flag8)
        {
            this.treeView.SelectNode(found);
            this.treeView.ScrollToSelection();
        }
        this.treeView.EndUpdate();
    }

    /// <summary>
    /// Gives a node the colour and label of its format. Extensions are compared already lowercased,
    /// and anything unmatched, including null, gets the gray default.
    /// </summary>
    private void ApplyFileStyle(NavItem node, string extension)
    {
        bool flag = extension != null;
        if (flag)
        {
            if (extension == ResourceStrings.K(1220993396) || extension == ResourceStrings.K(1220993476) || extension == ResourceStrings.K(1220993520))
            {
                node.GetPainter().K(ResourceStrings.K(1220996840), Color.Yellow, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220996859), ResourceStrings.K(1220997360), ResourceStrings.K(1220996840));
                return;
            }
            if (extension == ResourceStrings.K(1220993337))
            {
                node.GetPainter().K(ResourceStrings.K(1220996815), Color.Green, Color.Gainsboro);
                node.GetLayout().K(ResourceStrings.K(1220996830), ResourceStrings.K(1220995233), ResourceStrings.K(1220996815));
                return;
            }
            if (extension == ResourceStrings.K(1220993467))
            {
                node.GetPainter().K(ResourceStrings.K(1220996898), Color.Blue, Color.Gainsboro);
                node.GetLayout().K(ResourceStrings.K(1220996925), ResourceStrings.K(1220996865), ResourceStrings.K(1220996898));
                return;
            }
            if (extension == ResourceStrings.K(1220993420) || extension == ResourceStrings.K(1220993500))
            {
                node.GetPainter().K(ResourceStrings.K(1220996875), Color.Purple, Color.Gainsboro);
                node.GetLayout().K(ResourceStrings.K(1220996890), ResourceStrings.K(1220996974), ResourceStrings.K(1220996875));
                return;
            }
            if (extension == ResourceStrings.K(1220996751))
            {
                node.GetPainter().K(ResourceStrings.K(1220996979), Color.BlueViolet, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220996930), ResourceStrings.K(1220996950), ResourceStrings.K(1220996979));
                return;
            }
            if (extension == ResourceStrings.K(1220994592))
            {
                node.GetPainter().K(ResourceStrings.K(1220996952), Color.Brown, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220997034), ResourceStrings.K(1220997049), ResourceStrings.K(1220996952));
                return;
            }
            if (extension == ResourceStrings.K(1220993401))
            {
                node.GetPainter().K(ResourceStrings.K(1220996994), Color.Orange, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220997022), ResourceStrings.K(1220997103), ResourceStrings.K(1220996994));
                return;
            }
            if (extension == ResourceStrings.K(1220996752))
            {
                node.GetPainter().K(ResourceStrings.K(1220997106), Color.BurlyWood, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220997068), ResourceStrings.K(1220997075), ResourceStrings.K(1220997106));
                return;
            }
            if (extension == ResourceStrings.K(1220996836))
            {
                node.GetPainter().K(ResourceStrings.K(1220996132), Color.BurlyWood, Color.Black);
                node.GetLayout().K(ResourceStrings.K(1220996150), ResourceStrings.K(1220996101), ResourceStrings.K(1220996132));
                return;
            }
        }
        node.GetPainter().K(ResourceStrings.K(1220996110), Color.Gray, Color.Gainsboro);
        node.GetLayout().K(ResourceStrings.K(1220996123), ResourceStrings.K(1220996201), ResourceStrings.K(1220996110));
    }

    /// <summary>
    /// Drive roots (no Parent) are never hidden. Checking the attribute names in the flags' text
    /// means both the hidden and system bits must be set.
    /// </summary>
    private bool IsHiddenSystemFolder(DirectoryInfo folder)
    {
        bool flag = folder.Parent == null;
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            string text = folder.Attributes.ToString();
            bool flag2 = text.Contains(ResourceStrings.K(1220996221)) && text.Contains(ResourceStrings.K(1220996160));
            if (flag2)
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


    protected override void Dispose(bool disposing)
    {
        bool flag = disposing && this.components != null;
        if (flag)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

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
        ((ControlCore)this.treeView).l = 20;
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
        base.l = DockZone.Left;
        base.s = ResourceStrings.K(1220996297);
        base.Name = ResourceStrings.K(1220996312);
        base.Size = new Size(260, 588);
        base.Controls.SetChildIndex(this.treeView, 0);
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Holds the arguments for one colour change so it can be run on the UI thread through Invoke.
    /// </summary>
    private sealed class NodeHighlighter
    {
        public bool Highlighted;

        public NavItem Node;

        public Color NodeColor;

        public FolderBrowserForm Owner;

        internal void ApplyHighlight()
        {
            bool flag = this.Highlighted;
            if (flag)
            {
                // A highlighted node uses the theme colour, and the NodeColor given is ignored.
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
