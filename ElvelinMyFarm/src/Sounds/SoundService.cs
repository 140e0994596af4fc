using System.Threading;
using System.Threading.Tasks;
using CocosSharp;

namespace Elvelin.MyFarm.Sounds
{
	/// <summary>
	/// Plays one BaseSound as an audio effect and marks it as playing for its declared length.
	/// </summary>
	public class SoundService
	{
		public BaseSound Sound { get; set; }
		private int? _talkSoundId;
		private Task _soundTask;
		private CancellationTokenSource _stop;

		public SoundService (BaseSound sound)
		{
			Sound = sound;
		}

		public void Stop()
		{
			// Cancelling also ends a play that is still waiting out its start delay, so it never
			// starts.
			_stop?.Cancel();
			if(_talkSoundId != null || _soundTask != null)
			{
				_soundTask = null;
				if (_talkSoundId != null) { CCAudioEngine.SharedEngine.StopEffect((int)_talkSoundId); }
				_talkSoundId = null;
				Sound.IsPlaying = false;
			}
		}

		public Task Play(float delaySeconds = .0f)
		{
			// A call while the previous play task is running returns null, so awaiting callers
			// must allow for a null task.
			if (Sound == null || _soundTask != null && !_soundTask.IsCompleted)
			{
				return null;
			}

			// IsPlaying becomes true before the delay, so it also covers the waiting time before
			// the sound starts. The play keeps its own sound, even if Sound is swapped meanwhile.
			var sound = Sound;
			var stop = _stop = new CancellationTokenSource();
			sound.IsPlaying = true;
			_soundTask = Task.Run(async () =>
			{
				await Task.Delay((int) (delaySeconds*1000), stop.Token);
				_talkSoundId = CCAudioEngine.SharedEngine.PlayEffect(sound.Url);
				// The task ends after LengthInSec has elapsed, not when the audio engine finishes
				// the effect.
				await Task.Delay((int) (sound.LengthInSec*1000), stop.Token);
			}).ContinueWith(x => 
			    {
					// A play that Stop ended leaves the state to Stop and to the play after it.
					if (stop.IsCancellationRequested) { return; }
			    	sound.IsPlaying = false;
					_talkSoundId = null;

				});
			return _soundTask;
		}
	}

	public class BaseSound
	{
		public string Url { get; set; }

		public float LengthInSec { get; set; }

	    public BaseSound(string url, float lengthInSec)
	    {
	        Url = url;
	        LengthInSec = lengthInSec;
	    }

	    public bool IsPlaying { get; set; }
	}
}
