using System;

using Nevron.Utility;

namespace Nevron.Dom 
{
	/// <summary>
	/// Base class for all services within an NEVRON ToolBox application. A service is a 
	/// useful utility that might be useful to many applications or during the running of 
	/// the application.
	/// </summary>
    public abstract class NService : INService, INReferenceProvider, INReferenceHolder
	{
		#region Public Events

		/// <summary>
		/// This event is fired when the service is started
		/// </summary>
		public event EventHandler Started;
		/// <summary>
		/// This event is fired when the service is stopped
		/// </summary>
        public event EventHandler Stopped;
		/// <summary>
		/// This event is fired when the service is resumed after a pause
		/// </summary>
        public event EventHandler Resumed;
		/// <summary>
		/// This event is fired when the service is paused
		/// </summary>
        public event EventHandler Paused;

		#endregion

		#region Constructors / Destructor

		/// <summary>
        /// Initializes a new instance of the NService class
		/// </summary>
		/// <param name="name">The name of the service</param>
		/// <param name="started">True to start the service on application load, false otherwise</param>
        public NService(string name, bool started)
		{
			// A null name is rejected here, but the Name setter below accepts null without a
			// check.
			if (name == null)
				throw new ArgumentNullException ("name");

			this.m_sName = name;
			// The pause count starts at zero, so a service constructed as started reports Started
			// rather than Paused.
			this.m_PauseCount = 0;
			this.m_bIsRunning = started;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Start the service in the running state
		/// </summary>
		public virtual void Start()
		{	
            // Starting an already running service is a no-op and fires no Started event; the pause
            // count is kept as it is.
            if(this.m_bIsRunning)
				return;

			// Starting clears any pauses left over from before a stop, so every new run begins
			// unpaused.
			this.m_PauseCount = 0;
			this.m_bIsRunning = true;

			this.OnStart ();
		}
		/// <summary>
		/// Stop the service
		/// </summary>
		public virtual void Stop()
		{
            if(!this.m_bIsRunning)
				return;

			this.m_bIsRunning = false;

			this.OnStop ();
		}
		/// <summary>
		/// Pause the service from ruuning
		/// </summary>
		public virtual void Pause()
		{
            // Pause and Resume are ignored while stopped, so the count cannot change between Stop
            // and Start.
            if(!this.m_bIsRunning)
				return;

			// Pauses nest: two Pause calls need two Resume calls before Status returns to Started.
			++this.m_PauseCount;
            
			this.OnPause ();
		}
		/// <summary>
		/// Resume the service from a paused state
		/// </summary>
		public virtual void Resume()
		{	
            // A Resume without a matching Pause is ignored, so the count never drops below zero.
            if(!this.m_bIsRunning || this.m_PauseCount == 0)
				return;

			--this.m_PauseCount;
			this.OnResume ();
		}
		/// <summary>
		/// Restart the service if it is already running or start the servie if it is not(
		/// </summary>
		public virtual void Restart()
		{	
			if (this.m_bIsRunning)
			{
				// Stop runs first so listeners see Stopped and then Started, and Start resets the
				// pause count.
				this.Stop ();
			}
			this.Start ();
		}
		/// <summary>
		/// Returns the current staus of the service
		/// </summary>
		public virtual ServiceStatus Status
		{
			get
			{
				// A stopped service reports Stopped whatever its pause count holds.
				if (!this.m_bIsRunning) 
					return ServiceStatus.Stopped;
				
				// Any non-zero count counts as paused.
				if (this.m_PauseCount != 0)
					return ServiceStatus.Paused;
					
				return ServiceStatus.Started;
			}
		}

		#endregion

		#region INReferenceProvider & INReferenceHolder Implementation

		public virtual object ProvideReference(Type referenceType)
		{
			// The service resolves a reference only for types it is an instance of; any other type
			// yields null.
			if(referenceType.IsInstanceOfType(this))
				return this;

			return null;
		}
        public virtual void UpdateReferences(INReferenceProvider provider)
		{
			this.m_Provider = provider;
		}
		public virtual void CreateNonSerializedObjects()
		{
		}
		public virtual INReferenceProvider GetReferenceProvider()
		{
			return this.m_Provider;
		}

		#endregion

		#region Protected Virtual OnEvents

		/// <summary>
		/// Virtual method called when the start event occurs
		/// </summary>
		protected virtual void OnStart()
		{	
			if(this.Started != null)
				this.Started (this, null);
		}
		/// <summary>
		/// Virtual method called when the stop event occurs
		/// </summary>
		protected virtual void OnStop()
		{
			if(this.Stopped != null)
				this.Stopped (this, null);
		}
		/// <summary>
		/// Virtual method called when the pause event occurs
		/// </summary>
		protected virtual void OnPause()
		{
			if(this.Paused != null)
				this.Paused (this, null);
		}
		/// <summary>
		/// Virtual method called when the resume event occurs
		/// </summary>
		protected virtual void OnResume()
		{
			if(this.Resumed != null)
				this.Resumed (this, null);
		}

		#endregion

		#region INService Implementation

		/// <summary>
		/// The name of the service
		/// </summary>
		public virtual string Name
		{
			get
			{	
				return this.m_sName;
			}
			set
			{	
				this.m_sName = value;
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Name of the service
		/// </summary>
		internal	string		m_sName;
		/// <summary>
		/// Pause count of the service. The service stays paused until the pause count is zero!
		/// </summary>
		internal	int			m_PauseCount;
		/// <summary>
		/// Is the service running
		/// </summary>
		internal	bool		m_bIsRunning;

		/// <summary>
		/// The provider is not serialized and must be set again through UpdateReferences after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		[NReferenceField]
		protected INReferenceProvider m_Provider;

		#endregion
    }
}
