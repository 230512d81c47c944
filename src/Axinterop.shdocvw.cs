/*
 * Hosts a COM file-selection control on Windows Forms through AxHost, exposing its browse
 * settings, file name, error code and accelerator commands as .NET members and its StateChanged
 * and SelectionComplete notifications as .NET events. AxHost calls AttachInterfaces to cast the
 * created control to ISelectFile and store it in ocx, then CreateSink to register an
 * AxSelectFileEventMulticaster on the _ISelectFileEvents connection point; DetachSink disconnects
 * it through the saved cookie. BackColor and Enabled fall back to base-class values when no
 * control is attached, while every other property and public method throws
 * InvalidActiveXStateException until ocx is set. Incoming control events reach the multicaster,
 * which calls the internal Raise methods to fire the host's events with the host as sender.
 */
#pragma warning disable 1591

namespace AxCOMPATUILib
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// The designer treats SelectionComplete as this control's default event.
    /// </summary>
    [ClsidAttribute("{66cbc149-a49f-48f9-b17a-6a3ea9b42a87}")]
    [DefaultEventAttribute("SelectionComplete")]
    [DesignTimeVisibleAttribute(true)]
    public class AxSelectFile : AxHost
    {
        
        /// <summary>
        /// Live control interface, assigned only by AttachInterfaces; while it is null the guarded
        /// members throw rather than act.
        /// </summary>
        private COMPATUILib.ISelectFile ocx;
        
        /// <summary>
        /// Sink object handed to the control's connection point; it turns COM event calls into
        /// calls on this host.
        /// </summary>
        private AxSelectFileEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Kept so DetachSink can break the connection; remains null when registration in
        /// CreateSink fails.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
#pragma warning disable 67
        
        /// <summary>
        /// Raised whenever the control calls StateChanged on the sink; handlers read the reported
        /// state from the event object's lState field.
        /// </summary>
        public event _ISelectFileEvents_StateChangedEventHandler StateChanged;
        
#pragma warning restore 67
        
#pragma warning disable 67
        
        /// <summary>
        /// Raised with empty EventArgs when the control calls SelectionComplete on the sink.
        /// </summary>
        public event System.EventHandler SelectionComplete;
        
#pragma warning restore 67
        
        /// <summary>
        /// The CLSID string matches the class attribute; AxHost creates the control from it.
        /// </summary>
        public AxSelectFile() : 
                base("66cbc149-a49f-48f9-b17a-6a3ea9b42a87")
        {
        }
        
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(-501)]
        [ComAliasNameAttribute("System.UInt32")]
        public override System.Drawing.Color BackColor
        {
            // Asks the control only when ocx is set and PropsValid is true, converting its OLE
            // colour to Color; otherwise the base-class colour is returned.
            get
            {
                if (((this.ocx != null) 
                            && this.PropsValid()))
                {
                    return GetColorFromOleColor(this.ocx.BackColor);
                }
                return base.BackColor;
            }
            set
            {
                // Storing in the base first means a colour set before the control exists is still
                // returned by the getter's fallback.
                base.BackColor = value;
                if ((this.ocx != null))
                {
                    this.ocx.BackColor = GetOleColorFromColor(value);
                }
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(-502)]
        public virtual int BackStyle
        {
            // BackStyle has no base-class copy, so unlike BackColor both reading and writing throw
            // until the control is attached.
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BackStyle;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BackStyle = value;
            }
        }
        
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(-514)]
        public override bool Enabled
        {
            // Reports the control's state once it is attached and its properties are valid, and
            // the base-class state before that.
            get
            {
                if (((this.ocx != null) 
                            && this.PropsValid()))
                {
                    return this.ocx.Enabled;
                }
                return base.Enabled;
            }
            set
            {
                // Both sides are kept in step: the base always, the control only when ocx is set.
                base.Enabled = value;
                if ((this.ocx != null))
                {
                    this.ocx.Enabled = value;
                }
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(1)]
        public virtual string BrowseTitle
        {
            // The Browse properties keep no local copy; every read and write goes straight to the
            // control, so a value set before attachment throws instead of being held for later.
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseTitle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseTitle;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseTitle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseTitle = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(2)]
        public virtual string BrowseFilter
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseFilter", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseFilter;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseFilter", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseFilter = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(3)]
        public virtual string BrowseInitialDirectory
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseInitialDirectory", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseInitialDirectory;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseInitialDirectory", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseInitialDirectory = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(4)]
        public virtual int BrowseFlags
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseFlags", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseFlags;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseFlags", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseFlags = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(5)]
        public virtual string FileName
        {
            // No cached copy is kept, so reading returns whatever file name the control holds at
            // that moment, including one the user picked.
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FileName;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FileName = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(6)]
        public virtual int ErrorCode
        {
            // Read-only; the value is whatever the control currently reports, with no setter on
            // this host.
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ErrorCode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ErrorCode;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(8)]
        public virtual string ExternAccel
        {
            // Passed through to the control on both get and set, with the same null check as the
            // other pass-through properties.
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ExternAccel", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ExternAccel;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ExternAccel", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ExternAccel = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(9)]
        public virtual string BrowseBtnCaption
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseBtnCaption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseBtnCaption;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseBtnCaption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseBtnCaption = value;
            }
        }
        
        /// <summary>
        /// Forwards directly to the control; throws if called before AttachInterfaces has set ocx.
        /// </summary>
        public virtual void ClearExternAccel()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearExternAccel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearExternAccel();
        }
        
        public virtual void ClearAccel()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearAccel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearAccel();
        }
        
        /// <summary>
        /// With get_AccelCmd, splits the control's indexed AccelCmd property into two methods; lCmd
        /// chooses which entry is written.
        /// </summary>
        public virtual void set_AccelCmd(int lCmd, string pVal)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("set_AccelCmd", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_AccelCmd(lCmd, pVal);
        }
        
        /// <summary>
        /// Returns the control's string for the entry chosen by lCmd.
        /// </summary>
        public virtual string get_AccelCmd(int lCmd)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("get_AccelCmd", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_AccelCmd(lCmd);
        }
        
        /// <summary>
        /// Runs after AttachInterfaces, since the cookie is built from ocx. Errors are swallowed,
        /// so a failed connection leaves cookie null and StateChanged and SelectionComplete never
        /// fire.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxSelectFileEventMulticaster(this);
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(COMPATUILib._ISelectFileEvents));
            }
            catch (Exception)
            {
            }
        }
        
        protected override void DetachSink()
        {
            try
            {
                // If the connection was never made, cookie is null and the exception from this
                // call is caught below.
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }
        
        protected override void AttachInterfaces()
        {
            try
            {
                // If the control does not support ISelectFile the cast fails silently and ocx
                // stays null.
                this.ocx = ((COMPATUILib.ISelectFile)(this.GetOcx()));
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Invokes the StateChanged handlers only when at least one is attached.
        /// </summary>
        internal void RaiseOnStateChanged(object sender, _ISelectFileEvents_StateChangedEvent e)
        {
            if ((this.StateChanged != null))
            {
                this.StateChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Invokes the SelectionComplete handlers only when at least one is attached.
        /// </summary>
        internal void RaiseOnSelectionComplete(object sender, EventArgs e)
        {
            if ((this.SelectionComplete != null))
            {
                this.SelectionComplete(sender, e);
            }
        }
    }
    
    public delegate void _ISelectFileEvents_StateChangedEventHandler(object sender, _ISelectFileEvents_StateChangedEvent e);
    
    /// <summary>
    /// Event object for StateChanged; the constructor copies the control's state value into the
    /// public lState field.
    /// </summary>
    public class _ISelectFileEvents_StateChangedEvent
    {
        
        public int lState;
        
        public _ISelectFileEvents_StateChangedEvent(int lState)
        {
            this.lState = lState;
        }
    }
    
    /// <summary>
    /// Implements the control's _ISelectFileEvents interface and forwards each notification to the
    /// owning AxSelectFile.
    /// </summary>
    public class AxSelectFileEventMulticaster : COMPATUILib._ISelectFileEvents
    {
        
        private AxSelectFile parent;
        
        public AxSelectFileEventMulticaster(AxSelectFile parent)
        {
            this.parent = parent;
        }
        
        public virtual void StateChanged(int lState)
        {
            // Wraps the control's state value in a new event object and passes the host as sender.
            this.parent.RaiseOnStateChanged(this.parent, new _ISelectFileEvents_StateChangedEvent(lState));
        }
        
        public virtual void SelectionComplete()
        {
            // Builds fresh EventArgs for each notification, as the control supplies no arguments.
            this.parent.RaiseOnSelectionComplete(this.parent, new System.EventArgs());
        }
    }
}

#pragma warning restore 1591
