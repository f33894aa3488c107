/*
 * Keeps a group of buttons mutually exclusive: when any member reports a nonzero value, every
 * other member is switched off. Members arrive either directly as button objects or by name, and
 * names are resolved through the ObjectSearch event. Connect re-resolves every stored name, while
 * Disconnect and Dispose unhook and drop the buttons but keep the names. One handler delegate,
 * created in each constructor, is shared by every subscription, so unsubscribing with it matches
 * what was subscribed. Construction first checks a runtime license and throws a LicenseException
 * if that check fails.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

using CyveDex;
using CyveDex.Values;

namespace CyveDex.Controls
{
    [ToolboxBitmap(typeof(ButtonInterlock))]
    [System.ComponentModel.LicenseProvider(typeof(CyveDex.Controls.Button.LicenseProvider))]
    public class ButtonInterlock : System.ComponentModel.Component, CyveDex.IConnectable
    {
        /// <summary>
        /// The single delegate reused for every ValueChanged subscription; Remove, Clear and
        /// Disconnect depend on detaching this same instance.
        /// </summary>
        private ValueChangedEventHandler handler;
        private System.ComponentModel.PropertyChangedEventHandler onNamedButtonsChanged;
        private CyveDex.ObjectSearchEventHandler onObjectSearch;
        /// <summary>
        /// buttonList and nameList are kept independently: a button added as an object gets no name
        /// entry, and a name stays listed even when no button was found for it.
        /// </summary>
        private ArrayList/*<IButton>*/ buttonList = new ArrayList();
        private ArrayList/*<string>*/ nameList = new ArrayList();
        private System.ComponentModel.Container components = null;
        #region Constructors/Disposers
        public ButtonInterlock()
        {
            // The license is checked first, so a failed check throws before the component is added
            // to any container.
            GetLicense();
            InitializeComponent();
            handler = new ValueChangedEventHandler(OnChanged);
        }
        public ButtonInterlock(System.ComponentModel.IContainer container)
        {
            GetLicense();
            container.Add(this);
            InitializeComponent();
            handler = new ValueChangedEventHandler(OnChanged);
        }
        void GetLicense()
        {
            System.ComponentModel.License license = null;
            // Check the license to make sure the person is allowed to use the component
			bool licenseNotValid = (!System.ComponentModel.LicenseManager.IsValid(typeof(Button), this, out license) ||
									(license.LicenseKey != "Run"));
			// The license object is released whether or not the check passed, before any exception
			// is thrown.
			if (license != null)
			{
				license.Dispose();
				license = null;
			}
			if (licenseNotValid)
            {
                throw new LicenseException(typeof(Button), this, typeof(Button).FullName + ": Invalid Licence Key - Please contact www.support-vendor.example");
            }
        }

        /// <summary> 
        /// Required by the Visual Studio Designer support - DO NOT delete
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary> 
        /// Tidy everything up and get ready to die
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking every button here stops the buttons' events from keeping a reference
                // back to this component.
                Disconnect();
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Name Properties
        public string[] NamedButtons
        {
            get {
                // The getter returns a copy, so changing the returned array does not alter
                // nameList.
                string[] names = new string[nameList.Count];
                nameList.CopyTo(names);
                return names;
            }
            set {
                // The setter replaces everything: Clear drops all buttons, including those added
                // directly as objects, then each name is added and searched again. Duplicate names
                // in the array are skipped by Add, and a null array throws in the foreach.
                Clear();
                foreach (string name in value)
                {
                    Add(name);
                }
                // PropertyChanged is raised after every assignment, even when the names are
                // unchanged.
                if (onNamedButtonsChanged != null)
                {
                    onNamedButtonsChanged( this, new System.ComponentModel.PropertyChangedEventArgs("NamedButtons"));
                }
            }
        }
        #endregion
        #region Programmatic access to buttons
        public void Add(CyveDex.Controls.IButton newButton)
        {
            // The Contains guard prevents a second subscription, which would make OnChanged run
            // twice for one change.
            if (!buttonList.Contains(newButton))
            {
                buttonList.Add(newButton);
                newButton.ValueChanged += handler;
            }
        }
        public void Add(string buttonName)
        {
            // The name is recorded even when the search finds nothing, so a later Connect can
            // still resolve it.
            if (!nameList.Contains(buttonName))
            {
                nameList.Add(buttonName);
                CyveDex.Controls.IButton newButton = OnObjectSearch(buttonName) as CyveDex.Controls.IButton;
                if (newButton != null)
                {
                    Add(newButton);
                }
            }
        }
        public void Clear()
        {
            foreach (CyveDex.Controls.IButton thisButton in buttonList)
            {
                thisButton.ValueChanged -= handler;
            }
            buttonList.Clear();
            nameList.Clear();
        }
        public bool Contains(CyveDex.Controls.IButton testButton)
        {
            return buttonList.Contains(testButton);
        }
        public bool Contains(string testName)
        {
            return nameList.Contains(testName);
        }
        public void Remove(CyveDex.Controls.IButton byeByeButton)
        {
            if (buttonList.Contains(byeByeButton))
            {
                byeByeButton.ValueChanged -= handler;
                buttonList.Remove(byeByeButton);
            }
        }
        public void Remove(string byeByeName)
        {
            if (nameList.Contains(byeByeName))
            {
                nameList.Remove(byeByeName);
                // Find the button with this name and remove it
                for (int loop = 0; loop < buttonList.Count; loop++)
                {
                    // Only the first button whose Name matches is unhooked and removed; the break
                    // stops the loop before RemoveAt could shift indexes under it.
                    if (((CyveDex.Controls.IButton)buttonList[loop]).Name == byeByeName)
                    {
                        ((CyveDex.Controls.IButton)buttonList[loop]).ValueChanged -= handler;
                        buttonList.RemoveAt(loop);
                        break;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Any nonzero value counts as switched on. For example, a button reporting 1 causes
        /// SetButtonState(false) on every other member, while a value of 0 takes no action at all.
        /// </summary>
        private void OnChanged(object sender, CyveDex.Values.Value newVal)
        {
            // If set switch off others
            if (newVal.ToDouble() != 0)
            {
                foreach (CyveDex.Controls.IButton thisButton in buttonList)
                {
                    // The button that raised the event is skipped, so it keeps its new state.
                    if (!sender.Equals(thisButton))
                    {
                        // Turn off the others
                        thisButton.SetButtonState(false);
                    }
                }
            }
        }
		#region Event Handling
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscriptions
            // do not lose delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { onNamedButtonsChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { onNamedButtonsChanged -= value; }

        }

        public event CyveDex.ObjectSearchEventHandler ObjectSearch
		{
            [MethodImpl(MethodImplOptions.Synchronized)]
			add { onObjectSearch += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
			remove { onObjectSearch -= value; }
		}
		/// <summary>
		/// Procedure to search a system to find an object with a specific name (and create it if necessary)
		/// </summary>
		/// <param name="ObjectName">Name of object to locate</param>
		/// <returns>Located (or created) object</returns>
		protected object OnObjectSearch(string ObjectName)
		{
			// With no subscriber, every lookup yields null: names are kept, but no buttons attach
			// to them.
			if (onObjectSearch == null)
				return null;
			return onObjectSearch(ObjectName);
		}
        #endregion
        #region IConnectable Members

        /// <summary>
        /// This always returns null here; subclasses may override it.
        /// </summary>
        public virtual object FindObject(string ObjectName)
        {
            return null;
        }

        public virtual void Connect()
        {
            // Check that for every item in list of names there is a corresponding button
            for (int loop = 0; loop < nameList.Count; loop++)
            {
                CyveDex.Controls.IButton newButton = OnObjectSearch((string)nameList[loop]) as CyveDex.Controls.IButton;
                if (newButton != null)
                {
                    Add(newButton);
                }
            }
        }

        public virtual void Disconnect()
        {
            // nameList is kept intact, so a later Connect can rebuild buttonList from the stored
            // names.
            foreach (CyveDex.Controls.IButton thisButton in buttonList)
            {
                thisButton.ValueChanged -= handler;
            }
            buttonList.Clear();
        }
        #endregion
    }
}
