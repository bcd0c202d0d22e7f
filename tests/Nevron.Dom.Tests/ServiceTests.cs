using System;
using Nevron.Dom;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class ServiceTests
	{
		class TestService : NService
		{
			public TestService(string name, bool started) : base(name, started) { }
		}

		class OtherService : NService
		{
			public OtherService() : base("other", true) { }
		}

		[Fact]
		public void ServiceStartsStopsPausesNestedResumesAndRestarts()
		{
			TestService service = new TestService("test", false);
			string events = "";
			service.Started += delegate { events += "S"; };
			service.Stopped += delegate { events += "T"; };
			service.Paused += delegate { events += "P"; };
			service.Resumed += delegate { events += "R"; };

			Assert.Equal(ServiceStatus.Stopped, service.Status);
			service.Pause();
			Assert.Equal(ServiceStatus.Stopped, service.Status);

			service.Start();
			service.Start();
			Assert.Equal(ServiceStatus.Started, service.Status);

			service.Pause();
			service.Pause();
			service.Resume();
			Assert.Equal(ServiceStatus.Paused, service.Status);
			service.Resume();
			Assert.Equal(ServiceStatus.Started, service.Status);

			service.Pause();
			service.Restart();
			Assert.Equal(ServiceStatus.Started, service.Status);
			service.Stop();
			Assert.Equal(ServiceStatus.Stopped, service.Status);
			Assert.Equal("SPPRRPTST", events);
		}

		[Fact]
		public void ResumeAllServicesLeavesAnUnpausedServiceStarted()
		{
			NServiceManager manager = new NServiceManager();
			TestService service = new TestService("test", true);
			manager.AddService(service);

			manager.ResumeAllServices();
			Assert.Equal(ServiceStatus.Started, service.Status);
			manager.PauseAllServices();
			Assert.Equal(ServiceStatus.Paused, service.Status);
		}

		[Fact]
		public void ServiceManagerAddsFindsProvidesAndRemovesServices()
		{
			NServiceManager manager = new NServiceManager();
			TestService service = new TestService("test", true);
			int changes = 0;
			manager.ServicesChanged += delegate { changes++; };

			manager.AddService(service);
			manager.AddService(new OtherService());
			Assert.Throws<Exception>(() => manager.AddService(new TestService("again", true)));

			Assert.Same(service, manager.GetServiceOfType(typeof(TestService)));
			Assert.Same(service, manager.ProvideReference(typeof(TestService)));
			Assert.Same(manager, manager.ProvideReference(typeof(NServiceManager)));
			Assert.Same(manager, service.GetReferenceProvider());
			Assert.Null(manager.ProvideReference(typeof(NElementHistoryService)));
			Assert.Equal(2, manager.Services.Length);

			manager.RemoveService(service);
			Assert.False(manager.ContainsServiceOfType(typeof(TestService)));
			Assert.Null(service.GetReferenceProvider());
			Assert.Throws<Exception>(() => manager.RemoveService(service));
			Assert.Equal(3, changes);
		}
	}
}
