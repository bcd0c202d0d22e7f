/*
 * Named service with start, stop, pause, resume and restart controls.
 */
namespace Nevron.Dom
{
	public interface INService
	{
		string Name { get; }
		void Start();
		void Stop();
		void Pause();
		void Resume();
		void Restart();
	}
}
