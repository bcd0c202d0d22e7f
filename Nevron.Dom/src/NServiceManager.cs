using System;
using System.Collections;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// A class implementing the INServiceProvider interface in an efficient manner.
	/// </summary>
	public class NServiceManager : INReferenceHolder, INServiceProvider, INReferenceProvider
	{
		#region Constructors
		public NServiceManager()
		{
			m_ServiceCollection = new ArrayList();
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// This method requires that this object's child collection(services) is not serialized.
		/// </summary>
		public virtual void UpdateReferences(INReferenceProvider provider)
		{
			// keep the provider so references can be retreived later
			m_Provider = provider;

			// update all the services that implement INReferenceHolder
			int count = m_ServiceCollection.Count;
			for(int i = 0; i < count; i++)
			{
				INReferenceHolder referenceHolder = m_ServiceCollection[i] as INReferenceHolder;
				// The manager passes itself, not the outer provider, so services resolve
				// references here first and fall back to m_Provider.
				if( referenceHolder != null)
					referenceHolder.UpdateReferences(this);
			}
		}
		
		/// <summary>
		/// Updates the object.
		/// </summary>
		public virtual void CreateNonSerializedObjects()
		{
			// update all the services that implement INReferenceHolder
			int count = m_ServiceCollection.Count;
			for(int i = 0; i < count; i++)
			{
				INReferenceHolder referenceHolder = m_ServiceCollection[i] as INReferenceHolder;
				if ( referenceHolder != null )
					referenceHolder.CreateNonSerializedObjects();
			}
		}

		public virtual INReferenceProvider GetReferenceProvider()
		{
			return m_Provider;
		}

		public virtual object ProvideReference(Type referenceType)
		{
			// its this object
			if ( referenceType.IsInstanceOfType( this ) )
				return this;

			// its one of the registered services ?
            INService service = GetServiceOfType(referenceType);
			if ( service != null )
				return service;

			// patch me up with the provider
			if ( m_Provider != null )
				return m_Provider.ProvideReference( referenceType );

			return null;
		}


		// INServiceProvider implementation
		/// <summary>
		/// Provides a service of the type provided as a Type argument. This methods accelerates the 
		/// the retrieval of a certain service and reduces the code bloat that comes as a result of
		/// storing services in instance members and writing satelite methods.
		/// </summary>
		public virtual INService GetServiceOfType( Type serviceType )
		{
			// check all the registered services
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
			{
                INService service = m_ServiceCollection[i] as INService;
				// The first service assignable to the type wins; IsInstanceOfType returns false
				// for a null entry.
				if ( serviceType.IsInstanceOfType( service ) )
					return service;
			}
			return null;
		}
		
		public event EventHandler ServicesChanged;

		/// <summary>
		/// Adds a service to the manager.
		/// </summary>
		/// <param name="service">The service to be added.</param>
		public virtual void AddService( INService service )
		{	
            // Fire an exception for null and already added services
            if (service == null)
                throw new ArgumentNullException("service");
            // Matching is by assignability, so a service whose type is a base of one already
            // registered is also rejected.
            if (ContainsServiceOfType( service.GetType() ) )
                throw new Exception("Service of this type is already registered");	

            // Add the service and fire an add event
			m_ServiceCollection.Add( service );
			// The service is added before its references are wired, so during UpdateReferences it
			// can already see itself through this manager.
			OnServiceAdded( service );
		}
		/// <summary>
		/// Removes a service from the service manager.
		/// </summary>
		/// <param name="service">The service to be removed</param>
		public virtual void RemoveService( INService service )
		{
			// Fire an exception for null and not added yet services
			if (service == null)
				throw new ArgumentNullException("service");
			// Membership is tested with Equals, and only one matching entry is removed.
			if ( !m_ServiceCollection.Contains( service ) )
				throw new Exception("This service is not registered");	

			// remove the service and fire the correct event
			m_ServiceCollection.Remove( service );
			OnServiceRemoved( service );
		}
		/// <summary>
		/// Returns whether the service manager contains a certain type of service.
		/// </summary>
		/// <param name="serviceType">The type of service to look for</param>
		public virtual bool ContainsServiceOfType( Type serviceType )
		{
			// check if the service has implmenents the required type
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
				if ( serviceType.IsInstanceOfType( m_ServiceCollection[i] ) )
					return true;

			return false;				
		}
		/// <summary>
		/// Starts all registered services without taking an extra care for their
		/// status.
		/// </summary>
		public virtual void StartAllServices()
		{
			// start all services
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
				( m_ServiceCollection[i] as INService ).Start();			
		}
		/// <summary>
		/// Stops all registered services without taking an extra care for their
		/// status.
		/// </summary>
		public virtual void StopAllServices()
		{
			// stop all services
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
				( m_ServiceCollection[i] as INService ).Stop();	
		}
		/// <summary>
		/// Pauses all registered services without taking an extra care for their
		/// status.
		/// </summary>
		public virtual void PauseAllServices()
		{
			// pause all services
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
				( m_ServiceCollection[i] as INService ).Pause();	
		}
		/// <summary>
		/// Resumes all registered services without taking an extra care for their
		/// status.
		/// </summary>
		public virtual void ResumeAllServices()
		{
			// resume all services
			int count = m_ServiceCollection.Count;
			for ( int i=0; i<count; i++ )
				( m_ServiceCollection[i] as INService ).Resume();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the collection of all the registered services.
		/// </summary>
		[
		Browsable(false)
		]
		public INService[] Services
		{
			get
			{
				// A copy is returned; changing the array does not register or remove services.
				return (INService[]) m_ServiceCollection.ToArray( typeof( INService ) );
			}
		}

		public void RestartServices()
		{
			int count = m_ServiceCollection.Count;
			for( int i = 0; i < count; i++)
				(( INService ) m_ServiceCollection[i]).Restart();
		}
		public void StopServices()
		{
			int count = m_ServiceCollection.Count;
			for( int i = 0; i < count; i++)
				(( INService ) m_ServiceCollection[i]).Stop();
		}
		public void PauseServices()
		{
			int count = m_ServiceCollection.Count;
			for( int i = 0; i < count; i++)
				(( INService ) m_ServiceCollection[i]).Pause();
		}
		public void StartServices()
		{
			int count = m_ServiceCollection.Count;
			for( int i = 0; i < count; i++)
				(( INService ) m_ServiceCollection[i]).Start();
		}

		#endregion

		#region Protected Methods
		/// <summary>
		/// Called immediately after a service is adeed.
		/// </summary>
		/// <param name="service">The added service.</param>
		protected virtual void OnServiceAdded( INService service )
		{
			// allow the refernce holder to update refernces of other objects
			INReferenceHolder referenceHolder = service as INReferenceHolder;
			if ( referenceHolder != null )
				referenceHolder.UpdateReferences( this );

			// Fire service added event
			OnServicesChanged();
		}

		/// <summary>
		/// Called immediately after a service is removed.
		/// </summary>
		/// <param name="service">The removed service.</param>
		protected virtual void OnServiceRemoved( INService service )
		{
			// allow the refernce holder to release all the references that has to other objects
			INReferenceHolder referenceHolder = service as INReferenceHolder;
			if ( referenceHolder != null )
				referenceHolder.UpdateReferences( null );

			// Fire service removed event
			OnServicesChanged();
		}

		protected virtual void OnServicesChanged()
		{
			if ( this.ServicesChanged != null )
				this.ServicesChanged( this, null );
		}
		
		#endregion
		
		#region Fields
		internal ArrayList m_ServiceCollection;
		[NonSerialized, NReferenceField]
		internal INReferenceProvider m_Provider; // replaced with actual references when the documents are loaded
		#endregion
	}
}
