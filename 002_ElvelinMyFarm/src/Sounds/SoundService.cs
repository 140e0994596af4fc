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

		public SoundService (BaseSound sound)
		{
			Sound = sound;
		}

		public void Stop()
		{
			if(_talkSoundId != null)
			{
				_soundTask = null;
				CCAudioEngine.SharedEngine.StopEffect((int)_talkSoundId);
				Sound.IsPlaying = false;
			}
		}

		public Task Play(float delaySeconds = .0f)
		{
			// A call while the previous play task is running returns null, so awaiting callers
			// must allow for a null task.
			if (Sound == null || _soundTask != null && _soundTask.Status == TaskStatus.Running)
			{
				return null;
			}

			// IsPlaying becomes true before the delay, so it also covers the waiting time before
			// the sound starts.
			_soundTask = Task.Run(async () =>
			{
				Sound.IsPlaying = true;
				await Task.Delay((int) (delaySeconds*1000));
				_talkSoundId = CCAudioEngine.SharedEngine.PlayEffect(Sound.Url);
				// The task ends after LengthInSec has elapsed, not when the audio engine finishes
				// the effect.
				await Task.Delay((int) (Sound.LengthInSec*1000));
			}).ContinueWith(x => 
			    {
			    	Sound.IsPlaying = false;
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
