// Stand-in for Office's command bars (menus, context menus and their controls) and its built-in
// commands by idMso: an in-memory tree of bars and controls; ExecuteMso records each idMso it is
// asked to run, and the Get*Mso queries answer from the state a host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using stdole;

namespace Microsoft.Office.Core.StandIn
{
    public abstract class OfficeObject : _IMsoDispObj
    {
        // Office's creator code ('MSCF').
        public const int OfficeCreator = 0x4D534346;

        protected OfficeObject(object application)
        {
            this.Application = application;
        }

        public object Application { get; protected set; }

        public int Creator { get { return OfficeCreator; } }
    }

    public class CommandBarsStandIn : OfficeObject, CommandBars
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        public CommandBarsStandIn(object application) : base(application)
        {
        }

        /// <summary>Every idMso that ExecuteMso ran, in order.</summary>
        public List<string> ExecutedMso { get; } = new List<string>();

        /// <summary>Built-in commands that are disabled / hidden / pressed now, as the host sets them.</summary>
        public HashSet<string> DisabledMso { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> HiddenMso { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> PressedMso { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> LabelMso { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Raised after ExecuteMso recorded a command, so the host can carry it out.</summary>
        public event Action<string> MsoExecuted;

        public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate;

        /// <summary>Raised by the host when its selection or state changes, as Office raises OnUpdate.</summary>
        public void RaiseOnUpdate()
        {
            this.OnUpdate?.Invoke();
        }

        public CommandBar ActiveMenuBar
        {
            get { return this.bars.FirstOrDefault(b => b.Position == MsoBarPosition.msoBarMenuBar) ?? this.bars.FirstOrDefault(); }
        }

        public int Count { get { return this.bars.Count; } }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    CommandBar bar = this.bars.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (bar == null)
                    {
                        throw new ArgumentException("No command bar named " + name);
                    }

                    return bar;
                }

                return this.bars[Convert.ToInt32(Index) - 1];
            }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBarStandIn bar = new CommandBarStandIn(this, Name as string ?? "Custom " + (this.bars.Count + 1));
            if (Position is MsoBarPosition || Position is int)
            {
                bar.Position = (MsoBarPosition)Convert.ToInt32(Position);
            }

            if (MenuBar is bool && (bool)MenuBar)
            {
                bar.Position = MsoBarPosition.msoBarMenuBar;
            }

            this.bars.Add(bar);
            return bar;
        }

        internal int IndexOf(CommandBar bar)
        {
            return this.bars.IndexOf(bar) + 1;
        }

        internal void Remove(CommandBar bar)
        {
            this.bars.Remove(bar);
        }

        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible)
        {
            foreach (CommandBarStandIn bar in this.bars)
            {
                CommandBarControl found = bar.FindControl(Type, Id, Tag, Visible, true);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void ExecuteMso(string idMso)
        {
            if (this.DisabledMso.Contains(idMso))
            {
                throw new InvalidOperationException("The command " + idMso + " is not enabled.");
            }

            this.ExecutedMso.Add(idMso);
            this.MsoExecuted?.Invoke(idMso);
        }

        public bool GetEnabledMso(string idMso)
        {
            return !this.DisabledMso.Contains(idMso);
        }

        public bool GetVisibleMso(string idMso)
        {
            return !this.HiddenMso.Contains(idMso);
        }

        public bool GetPressedMso(string idMso)
        {
            return this.PressedMso.Contains(idMso);
        }

        public string GetLabelMso(string idMso)
        {
            string label;
            return this.LabelMso.TryGetValue(idMso, out label) ? label : idMso;
        }

        public string GetScreentipMso(string idMso)
        {
            return this.GetLabelMso(idMso);
        }

        /// <summary>
        /// Always empty in this stub, while Office returns the command's supertip text.
        /// </summary>
        public string GetSupertipMso(string idMso)
        {
            return string.Empty;
        }

        public IEnumerator GetEnumerator()
        {
            return this.bars.ToList().GetEnumerator();
        }
    }

    public class CommandBarStandIn : OfficeObject, CommandBar
    {
        private readonly CommandBarsStandIn owner;
        private static int nextId = 1;

        public CommandBarStandIn(CommandBarsStandIn owner, string name) : base(owner?.Application)
        {
            this.owner = owner;
            this.Name = name;
            this.Id = nextId++;
            this.Visible = true;
            this.Enabled = true;
            this.Controls = new CommandBarControlsStandIn(this);
        }

        public string Name { get; set; }
        public CommandBarControls Controls { get; private set; }
        public int Id { get; private set; }
        public int Index { get { return this.owner == null ? 0 : this.owner.IndexOf(this); } }
        public int Left { get; set; }
        public int Top { get; set; }
        public int RowIndex { get; set; }
        public MsoBarPosition Position { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Parent { get { return this.owner; } }

        public void Delete()
        {
            this.owner?.Remove(this);
        }

        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            bool recursive = Recursive is bool && (bool)Recursive;
            return ((CommandBarControlsStandIn)this.Controls).Find(Type, Id, Tag, Visible, recursive);
        }
    }

    public class CommandBarControlsStandIn : OfficeObject, CommandBarControls
    {
        private readonly List<CommandBarControlStandIn> controls = new List<CommandBarControlStandIn>();

        public CommandBarControlsStandIn(CommandBar parent) : base(parent?.Application)
        {
            this.Parent = parent;
        }

        public int Count { get { return this.controls.Count; } }
        public CommandBar Parent { get; private set; }

        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is string caption)
                {
                    return this.controls.FirstOrDefault(c => string.Equals(c.Caption, caption, StringComparison.OrdinalIgnoreCase));
                }

                return this.controls[Convert.ToInt32(Index) - 1];
            }
        }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            MsoControlType type = Type is MsoControlType || Type is int ? (MsoControlType)Convert.ToInt32(Type) : MsoControlType.msoControlButton;
            CommandBarControlStandIn control;
            switch (type)
            {
                case MsoControlType.msoControlPopup:
                    control = new CommandBarPopupStandIn(this);
                    break;
                case MsoControlType.msoControlComboBox:
                case MsoControlType.msoControlDropdown:
                case MsoControlType.msoControlEdit:
                    control = new CommandBarComboBoxStandIn(this, type);
                    break;
                default:
                    control = new CommandBarButtonStandIn(this);
                    break;
            }

            // An Id is only stored here, so the control gets no built-in caption or behaviour from
            // it, unlike Office, where a built-in Id adds that built-in command.
            if (Id is int)
            {
                control.SetId((int)Id);
            }

            if (Parameter is string)
            {
                control.Parameter = (string)Parameter;
            }

            this.Insert(control, Before);
            return control;
        }

        internal void Insert(CommandBarControlStandIn control, object before)
        {
            control.Owner = this;
            if (before is int && (int)before >= 1 && (int)before <= this.controls.Count)
            {
                this.controls.Insert((int)before - 1, control);
            }
            else
            {
                this.controls.Add(control);
            }
        }

        internal void Remove(CommandBarControlStandIn control)
        {
            this.controls.Remove(control);
        }

        internal int IndexOf(CommandBarControlStandIn control)
        {
            return this.controls.IndexOf(control) + 1;
        }

        internal CommandBarControl Find(object type, object id, object tag, object visible, bool recursive)
        {
            foreach (CommandBarControlStandIn control in this.controls)
            {
                if ((!(type is MsoControlType || type is int) || control.Type == (MsoControlType)Convert.ToInt32(type))
                    && (!(id is int) || control.Id == (int)id)
                    && (!(tag is string) || control.Tag == (string)tag)
                    && (!(visible is bool) || !(bool)visible || control.Visible))
                {
                    return control;
                }

                CommandBarPopupStandIn popup = control as CommandBarPopupStandIn;
                if (recursive && popup != null)
                {
                    CommandBarControl found = ((CommandBarControlsStandIn)popup.Controls).Find(type, id, tag, visible, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return this.controls.ToList().GetEnumerator();
        }
    }

    public abstract class CommandBarControlStandIn : OfficeObject, CommandBarControl
    {
        private int id = 1;

        protected CommandBarControlStandIn(CommandBarControlsStandIn owner, MsoControlType type) : base(owner?.Application)
        {
            this.Owner = owner;
            this.Type = type;
            this.Enabled = true;
            this.Visible = true;
            this.Caption = string.Empty;
            this.Tag = string.Empty;
        }

        internal CommandBarControlsStandIn Owner { get; set; }

        internal void SetId(int value)
        {
            this.id = value;
        }

        public bool BeginGroup { get; set; }
        public string Caption { get; set; }
        public bool Enabled { get; set; }
        public int Id { get { return this.id; } }
        public int Index { get { return this.Owner == null ? 0 : this.Owner.IndexOf(this); } }
        public string Tag { get; set; }
        public string TooltipText { get; set; }
        public string Parameter { get; set; }
        public string OnAction { get; set; }
        public MsoControlType Type { get; private set; }
        public bool Visible { get; set; }
        public CommandBar Parent { get { return this.Owner?.Parent; } }

        public void Delete(object Temporary)
        {
            this.Owner?.Remove(this);
            this.Owner = null;
        }

        /// <summary>
        /// Does nothing for popups and combo boxes here, and only the button override raises Click;
        /// Office's Execute runs the control's action, a built-in command or its OnAction macro.
        /// </summary>
        public virtual void Execute()
        {
        }

        public CommandBarControl Move(object Bar, object Before)
        {
            CommandBarControlsStandIn target = Bar is CommandBar ? (CommandBarControlsStandIn)((CommandBar)Bar).Controls : this.Owner;
            this.Owner?.Remove(this);
            target.Insert(this, Before);
            return this;
        }

        public void SetFocus()
        {
            CommandBarControlStandIn.Focused = this;
        }

        /// <summary>The control that last took the focus.</summary>
        public static CommandBarControl Focused { get; private set; }
    }

    public class CommandBarButtonStandIn : CommandBarControlStandIn, CommandBarButton
    {
        public CommandBarButtonStandIn(CommandBarControlsStandIn owner) : base(owner, MsoControlType.msoControlButton)
        {
        }

        public int FaceId { get; set; }
        public IPictureDisp Mask { get; set; }
        public IPictureDisp Picture { get; set; }
        public MsoButtonStyle Style { get; set; }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>A click on the button, as the user's or Execute's: raises Click while it is enabled.</summary>
        public override void Execute()
        {
            if (!this.Enabled)
            {
                return;
            }

            bool cancel = false;
            this.Click?.Invoke(this, ref cancel);
        }
    }

    public class CommandBarPopupStandIn : CommandBarControlStandIn, CommandBarPopup
    {
        public CommandBarPopupStandIn(CommandBarControlsStandIn owner) : base(owner, MsoControlType.msoControlPopup)
        {
            CommandBarStandIn bar = new CommandBarStandIn(null, string.Empty);
            bar.Position = MsoBarPosition.msoBarPopup;
            this.CommandBar = bar;
        }

        public CommandBar CommandBar { get; private set; }
        public CommandBarControls Controls { get { return this.CommandBar.Controls; } }
    }

    public class CommandBarComboBoxStandIn : CommandBarControlStandIn, CommandBarComboBox
    {
        private readonly List<string> items = new List<string>();
        private int listIndex;
        private string text = string.Empty;

        public CommandBarComboBoxStandIn(CommandBarControlsStandIn owner, MsoControlType type) : base(owner, type)
        {
        }

        public event _CommandBarComboBoxEvents_ChangeEventHandler Change;

        public void AddItem(string Text, object Index)
        {
            if (Index is int && (int)Index >= 1 && (int)Index <= this.items.Count)
            {
                this.items.Insert((int)Index - 1, Text);
            }
            else
            {
                this.items.Add(Text);
            }
        }

        public void Clear()
        {
            this.items.Clear();
            this.listIndex = 0;
        }

        public string get_List(int Index)
        {
            return this.items[Index - 1];
        }

        public int ListCount { get { return this.items.Count; } }

        public int ListIndex
        {
            get { return this.listIndex; }
            // Setting ListIndex raises Change in this stub, while Office raises Change only when
            // the user changes the combo box, not on a set from code.
            set
            {
                this.listIndex = value;
                this.text = value >= 1 && value <= this.items.Count ? this.items[value - 1] : string.Empty;
                this.Change?.Invoke(this);
            }
        }

        public MsoComboStyle Style { get; set; }

        public string Text
        {
            get { return this.text; }
            // As with ListIndex, a set from code raises Change here, which Office does not do.
            set
            {
                this.text = value ?? string.Empty;
                this.listIndex = this.items.IndexOf(this.text) + 1;
                this.Change?.Invoke(this);
            }
        }
    }
}
