// Stand-in for the video-player plug-in: a clip of the given duration that plays from the start of
// its scene, moves on with time while it plays, and at its end stops and calls OnEnd once.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public delegate void VideoEnd();

	public VideoEnd OnEnd;
	/// <summary>In milliseconds; the scene sets it.</summary>
	public int duration;
	int position;
	bool playing;

	void Start()
	{
		Play();
	}

	void Update()
	{
		if (!playing) return;
		position = System.Math.Min(position + (int)(Time.deltaTime * 1000), duration);
		if (position < duration) return;
		playing = false;
		Engine.Log("end " + gameObject.name);
		if (OnEnd != null) OnEnd();
	}

	public void Play()
	{
		playing = true;
		Engine.Log("play " + gameObject.name);
	}

	public void Pause()
	{
		playing = false;
		Engine.Log("pause " + gameObject.name);
	}

	public void Stop()
	{
		playing = false;
		position = 0;
		Engine.Log("stop " + gameObject.name);
	}

	public void SeekTo(int ms)
	{
		position = ms;
		Engine.Log("seek " + gameObject.name + " " + ms);
	}

	public int GetSeekPosition()
	{
		return position;
	}

	public int GetDuration()
	{
		return duration;
	}
}
