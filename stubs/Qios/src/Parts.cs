// Stand-in for the part model of Qios DevSuite: IQPart, QPart, QPartCollection and the composite items (QComposite*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Qios.DevSuite.Components
{
    public interface IQPart
    {
        string PartName { get; }
        QPartCollection Parts { get; }
        IQPart ParentPart { get; }
        QPartCollection ParentCollection { get; }
        int ManualSortIndex { get; set; }
        int LayoutOrder { get; }
        bool Visible { get; set; }
        void SetParent(IQPart parent, QPartCollection collection, bool removeFromCurrent, bool notify);
        void SetLayoutOrder(int order);
    }

    /// <summary>An ordered list of parts owned by a part or a control; a part sits in one collection at a time.</summary>
    public class QPartCollection : IEnumerable<IQPart>
    {
        private readonly List<IQPart> parts = new List<IQPart>();
        private int suspended;

        public QPartCollection(IQPart parentPart, Action changed)
        {
            ParentPart = parentPart;
            Changed = changed;
        }

        public QPartCollection(Control ownerControl)
        {
            OwnerControl = ownerControl;
            Changed = ownerControl.Invalidate;
        }

        public IQPart ParentPart { get; private set; }
        public Control OwnerControl { get; private set; }
        internal Action Changed { get; set; }
        public int Count { get { return parts.Count; } }

        public IQPart this[int index] { get { return parts[index]; } }

        public IQPart this[string name]
        {
            get { return parts.FirstOrDefault(p => p.PartName != null && p.PartName == name); }
        }

        public void Add(IQPart part)
        {
            Add(part, true);
        }

        public void Add(IQPart part, bool notify)
        {
            QPart p = part as QPart;
            if (p != null)
            {
                p.MoveTo(ParentPart, this);
            }
            else
            {
                parts.Add(part);
            }
            OnChanged();
        }

        internal void AddInternal(IQPart part)
        {
            parts.Add(part);
        }

        internal void RemoveInternal(IQPart part)
        {
            parts.Remove(part);
        }

        public void Remove(IQPart part)
        {
            QPart p = part as QPart;
            if (p != null && p.ParentCollection == this)
            {
                p.MoveTo(null, null);
            }
            else
            {
                parts.Remove(part);
            }
            OnChanged();
        }

        public void RemoveAt(int index)
        {
            Remove(parts[index]);
        }

        public void Clear()
        {
            while (parts.Count > 0)
            {
                Remove(parts[parts.Count - 1]);
            }
        }

        public bool Contains(IQPart part)
        {
            return parts.Contains(part);
        }

        public void CopyTo(ICollection<IQPart> target)
        {
            foreach (IQPart part in parts)
            {
                target.Add(part);
            }
        }

        /// <summary>Orders the parts by their layout order; equal orders keep their place.</summary>
        public void SortParts(bool notify)
        {
            List<IQPart> sorted = parts.OrderBy(p => p.LayoutOrder).ToList();
            parts.Clear();
            parts.AddRange(sorted);
            OnChanged();
        }

        public void SuspendChangeNotification()
        {
            suspended++;
        }

        public void ResumeChangeNotification(bool notify)
        {
            if (suspended > 0)
            {
                suspended--;
            }
            if (notify)
            {
                OnChanged();
            }
        }

        internal void OnChanged()
        {
            if (suspended == 0 && Changed != null)
            {
                Changed();
            }
        }

        public IEnumerator<IQPart> GetEnumerator()
        {
            return parts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return parts.GetEnumerator();
        }
    }

    /// <summary>Base of every non-control part: a name, a place in a collection and child parts.</summary>
    public class QPart : Component, IQPart
    {
        private bool visible = true;

        public QPart()
        {
            Parts = new QPartCollection(this, OnPartsChanged);
        }

        public virtual string PartName { get { return ItemName; } }
        public string ItemName { get; set; }
        public QPartCollection Parts { get; private set; }
        public IQPart ParentPart { get; private set; }
        public QPartCollection ParentCollection { get; private set; }
        public int ManualSortIndex { get; set; }
        public int LayoutOrder { get; private set; }
        public QPartConfiguration Configuration { get; } = new QPartConfiguration();
        public object Tag { get; set; }

        /// <summary>The control the part is drawn on, found through its parents.</summary>
        public virtual Control ParentControl
        {
            get
            {
                if (ParentCollection != null && ParentCollection.OwnerControl != null)
                {
                    return ParentCollection.OwnerControl;
                }
                return ParentPart is QPart ? ((QPart)ParentPart).ParentControl : null;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Refresh();
            }
        }

        public void SetParent(IQPart parent, QPartCollection collection, bool removeFromCurrent, bool notify)
        {
            MoveTo(parent, collection);
            if (collection != null && notify)
            {
                collection.OnChanged();
            }
        }

        internal void MoveTo(IQPart parent, QPartCollection collection)
        {
            QPartCollection old = ParentCollection;
            if (old != null)
            {
                old.RemoveInternal(this);
                old.OnChanged();
            }
            ParentPart = parent;
            ParentCollection = collection;
            if (collection != null)
            {
                collection.AddInternal(this);
            }
        }

        public void SetLayoutOrder(int order)
        {
            LayoutOrder = order;
        }

        protected virtual void OnPartsChanged()
        {
            Refresh();
        }

        /// <summary>Asks the control showing the part to draw it again.</summary>
        public void Refresh()
        {
            Control control = ParentControl;
            if (control != null)
            {
                control.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ParentCollection != null)
            {
                ParentCollection.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public delegate void QCompositeEventHandler(object sender, QCompositeEventArgs e);

    public class QCompositeEventArgs : EventArgs
    {
        public QCompositeEventArgs(QCompositeItemBase item, QCompositeActivationType activationType)
        {
            Item = item;
            ActivationType = activationType;
        }

        public QCompositeItemBase Item { get; private set; }
        public QCompositeActivationType ActivationType { get; private set; }
    }

    /// <summary>An item that shows a title and an icon and can be activated.</summary>
    public class QCompositeItemBase : QPart
    {
        private Icon icon;
        private string iconResourceName;

        public QCompositeItemBase()
        {
            ChildItems = new QPartCollection(this, OnPartsChanged);
        }

        public string Title { get; set; }
        public string ToolTipText { get; set; }
        public string HotkeyText { get; set; }
        public Shortcut Shortcut { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public QPartCollection Items { get { return Parts; } }
        public QPartCollection ChildItems { get; private set; }
        public QCompositeMenuItemContentType ContentType { get; set; }
        public QCommandUserRightBehavior UserRightBehavior { get; set; }
        public QColorScheme ColorScheme { get; } = new QColorScheme();

        public event QCompositeEventHandler ItemActivated;

        /// <summary>
        /// The icon set directly, else the one named by IconResourceName among the loaded assemblies'
        /// resources, else a blank one of the configured size (the named images are not in the code base).
        /// </summary>
        public Icon Icon
        {
            get
            {
                if (icon == null && iconResourceName != null)
                {
                    icon = QIcons.FromResource(iconResourceName, Configuration.IconConfiguration.IconSize);
                }
                return icon;
            }
            set
            {
                icon = value;
                Refresh();
            }
        }

        public string IconResourceName
        {
            get { return iconResourceName; }
            set
            {
                iconResourceName = value;
                icon = null;
            }
        }

        /// <summary>Raises ItemActivated as a click would.</summary>
        public void Activate(QCompositeActivationType activationType)
        {
            if (!Enabled)
            {
                return;
            }
            OnItemActivated(new QCompositeEventArgs(this, activationType));
        }

        protected virtual void OnItemActivated(QCompositeEventArgs e)
        {
            if (ItemActivated != null)
            {
                ItemActivated(this, e);
            }
        }
    }

    public class QCompositeItem : QCompositeItemBase
    {
    }

    public class QCompositeMenuItem : QCompositeItemBase
    {
    }

    public class QCompositeButton : QCompositeItemBase
    {
    }

    public class QCompositeText : QCompositeItemBase
    {
    }

    public class QCompositeSeparator : QCompositeItemBase
    {
    }

    /// <summary>A pattern of child texts copied into items built later.</summary>
    public class QCompositeItemTemplate : QCompositeItemBase
    {
        public void Apply(QCompositeItem item)
        {
            item.Configuration.ShrinkHorizontal = Configuration.ShrinkHorizontal;
            item.Configuration.StretchHorizontal = Configuration.StretchHorizontal;
            foreach (IQPart part in Items)
            {
                QCompositeText text = part as QCompositeText;
                QCompositeText copy = new QCompositeText();
                if (text != null)
                {
                    copy.Title = text.Title;
                    copy.Configuration.Padding = text.Configuration.Padding;
                    copy.Configuration.DrawTextOptions = text.Configuration.DrawTextOptions;
                }
                item.Items.Add(copy);
            }
        }
    }

    /// <summary>Icons for items whose named image is not at hand.</summary>
    public static class QIcons
    {
        public static Icon FromResource(string name, Size size)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                string[] names;
                try
                {
                    names = assembly.GetManifestResourceNames();
                }
                catch (Exception)
                {
                    continue;
                }
                string found = names.FirstOrDefault(n => n.EndsWith(name, StringComparison.OrdinalIgnoreCase));
                if (found != null)
                {
                    if (name.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(found))
                        {
                            return new Icon(stream, size);
                        }
                    }
                }
            }
            return Blank(size);
        }

        /// <summary>A fully transparent 32-bit icon of the given size.</summary>
        public static Icon Blank(Size size)
        {
            int w = Math.Max(1, size.Width), h = Math.Max(1, size.Height);
            int maskRow = ((w + 31) / 32) * 4;
            int imageSize = 40 + w * h * 4 + maskRow * h;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((short)0); bw.Write((short)1); bw.Write((short)1);
            bw.Write((byte)(w >= 256 ? 0 : w)); bw.Write((byte)(h >= 256 ? 0 : h)); bw.Write((byte)0); bw.Write((byte)0);
            bw.Write((short)1); bw.Write((short)32); bw.Write(imageSize); bw.Write(22);
            bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((short)1); bw.Write((short)32);
            bw.Write(0); bw.Write(w * h * 4); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            bw.Write(new byte[w * h * 4 + maskRow * h]);
            bw.Flush();
            ms.Position = 0;
            return new Icon(ms);
        }
    }
}
