/*
 * Hosts a COM program-list control on Windows Forms through AxHost, so forms can read and set its
 * properties, call its methods and handle its events. AxHost drives the lifecycle:
 * AttachInterfaces casts the created control to IProgView and stores it in ocx, and CreateSink
 * then registers an AxProgViewEventMulticaster on the control's _IProgViewEvents connection point,
 * keeping the cookie for DetachSink. Every property and public method other than BackColor and
 * Enabled throws InvalidActiveXStateException while ocx is null, so they work only after the
 * control exists. Events travel from the control into the multicaster, which calls the internal
 * Raise methods to fire the host's .NET events with the host as sender.
 */
#pragma warning disable 1591

namespace AxCOMPATUILib {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    [ClsidAttribute("{b9b7d40c-0c41-4eaf-b0b5-6b41378c7f48}")]
    [DefaultEventAttribute("DblClk")]
    [DesignTimeVisibleAttribute(true)]
    public class AxProgView : AxHost
    {
        
        /// <summary>
        /// Typed interface to the live control; it stays null until AttachInterfaces succeeds, and
        /// each guarded member checks it before calling through.
        /// </summary>
        private COMPATUILib.IProgView ocx;
        
        /// <summary>
        /// Receives _IProgViewEvents calls from the control and forwards them to this host's
        /// events.
        /// </summary>
        private AxProgViewEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection made by registering the sink, later used by DetachSink to disconnect; null if
        /// CreateSink failed.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
#pragma warning disable 67

        /// <summary>
        /// Raised with empty EventArgs when the control calls ProgramListReady on the sink.
        /// </summary>
        public event System.EventHandler ProgramListReady;
        
#pragma warning restore 67
        
#pragma warning disable 67
        
        /// <summary>
        /// Raised when the control reports a double click; handlers get the control's lFlags value
        /// inside the event object.
        /// </summary>
        public event _IProgViewEvents_DblClkEventHandler DblClk;
        
#pragma warning restore 67

        /// <summary>
        /// Passes the same CLSID as the class attribute, which AxHost uses to create the control.
        /// </summary>
        public AxProgView() : 
                base("b9b7d40c-0c41-4eaf-b0b5-6b41378c7f48")
        {
        }
        
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(-501)]
        [ComAliasNameAttribute("System.UInt32")]
        public override Color BackColor
        {
            // Reads from the control only when it is attached and PropsValid reports its
            // properties usable; otherwise returns the base-class value. The control's colour is
            // an OLE colour, an unsigned 32-bit value per the alias, converted here to Color.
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
                // The base value is updated first, even with no control attached, so the getter's
                // fallback returns the value just set.
                base.BackColor = value;
                if ((this.ocx != null))
                {
                    this.ocx.BackColor = GetOleColorFromColor(value);
                }
            }
        }
        
        [DispIdAttribute(-514)]
        [BrowsableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Enabled
        {
            // Same rule as BackColor: the control's value when attached and valid, the base value
            // otherwise.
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
                base.Enabled = value;
                if ((this.ocx != null))
                {
                    this.ocx.Enabled = value;
                }
            }
        }
        
        [DispIdAttribute(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object SelectionName
        {
            get
            {
                // Unlike BackColor and Enabled there is no base fallback, so reading before the
                // control exists throws.
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SelectionName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelectionName;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispIdAttribute(8)]
        public virtual string ExternAccel
        {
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
        public virtual string ExcludeFiles
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ExcludeFiles", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ExcludeFiles;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ExcludeFiles", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ExcludeFiles = value;
            }
        }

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
        /// Paired with get_AccelCmd to expose the control's indexed AccelCmd property as two
        /// methods; lCmd picks the entry.
        /// </summary>
        public virtual void set_AccelCmd(int lCmd, string pVal)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("set_AccelCmd", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_AccelCmd(lCmd, pVal);
        }
        
        public virtual string get_AccelCmd(int lCmd)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("get_AccelCmd", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_AccelCmd(lCmd);
        }
        
        public virtual void CancelPopulateList()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CancelPopulateList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CancelPopulateList();
        }
        
        /// <summary>
        /// pKeys is passed by reference, so the caller's variable holds whatever the control leaves
        /// in it after the call.
        /// </summary>
        public virtual int UpdateListItem(string pTarget, ref object pKeys)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("UpdateListItem", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.UpdateListItem(pTarget, ref pKeys);
        }
        
        public virtual void PopulateList()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PopulateList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PopulateList();
        }
        
        public virtual object GetSelectionInformation(int lInformationClass)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSelectionInformation", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetSelectionInformation(lInformationClass);
        }
        
        public virtual void GetSelectedItem()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSelectedItem", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetSelectedItem();
        }
        
        /// <summary>
        /// Needs ocx already set by AttachInterfaces. Any failure, such as the control not offering
        /// the event interface, is swallowed, which leaves cookie null and the .NET events never
        /// raised.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxProgViewEventMulticaster(this);
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(COMPATUILib._IProgViewEvents));
            }
            catch (Exception)
            {
            }
        }
        
        protected override void DetachSink()
        {
            try
            {
                // When CreateSink failed, cookie is null and the resulting exception is caught
                // here as well.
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
                // A failed cast is swallowed, leaving ocx null so the guarded members throw
                // InvalidActiveXStateException.
                this.ocx = ((COMPATUILib.IProgView)(this.GetOcx()));
            }
            catch (Exception)
            {
            }
        }
        
        internal void RaiseOnProgramListReady(object sender, EventArgs e)
        {
            // With no subscribers the call does nothing.
            if ((this.ProgramListReady != null))
            {
                this.ProgramListReady(sender, e);
            }
        }
        
        internal void RaiseOnDblClk(object sender, _IProgViewEvents_DblClkEvent e)
        {
            if ((this.DblClk != null))
            {
                this.DblClk(sender, e);
            }
        }
    }
    
    public delegate void _IProgViewEvents_DblClkEventHandler(object sender, _IProgViewEvents_DblClkEvent e);
    
    /// <summary>
    /// Carries the flags value from the control's double-click notification to handlers; the
    /// constructor sets the public field.
    /// </summary>
    public class _IProgViewEvents_DblClkEvent {
        
        public int lFlags;

        public _IProgViewEvents_DblClkEvent(int lFlags)
        {
            this.lFlags = lFlags;
        }
    }
    
    /// <summary>
    /// Implements the control's event interface; each callback wraps its arguments in the matching
    /// .NET event object and forwards it to the parent host, which appears as sender.
    /// </summary>
    public class AxProgViewEventMulticaster : COMPATUILib._IProgViewEvents {
        
        private AxProgView parent;
        
        public AxProgViewEventMulticaster(AxProgView parent)
        {
            this.parent = parent;
        }
        
        public virtual void ProgramListReady()
        {
            this.parent.RaiseOnProgramListReady(this.parent, new System.EventArgs());
        }
        
        public virtual void DblClk(int lFlags)
        {
            this.parent.RaiseOnDblClk(this.parent, new _IProgViewEvents_DblClkEvent(lFlags));
        }
    }
}

#pragma warning restore 1591
