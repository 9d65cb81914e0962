/*
 * Controls a combined effect made of particle systems, animators and an optional UIDelayPlayer: it
 * pauses and resumes all of them, sets their speed, and reports how long the effect runs. DoInit
 * gathers the parts once, including inactive children. The fields are serialized, so an object
 * saved with isInit set keeps its gathered lists and skips the search at runtime. Each public
 * method calls InitForRuntime first. GetEffectLength returns -1 for an effect that loops.
 */
using UnityEngine;

public class FightEffectCtr : MonoBehaviour
{
    [SerializeField]
	[HideInInspector]
    public bool isInit;
    [SerializeField]
	[HideInInspector]
    public ParticleSystem[] particleSystems;
    [SerializeField]
	[HideInInspector]
    public Animator[] animators;
    [SerializeField]
	[HideInInspector]
    public UIDelayPlayer delayPlayer;
    [SerializeField]
	[HideInInspector]
    public float length;
    // The speed last set by SetEffectSpeed, restored to the animators on Resume.
    private float effectSpeed = 1;

    void InitForRuntime()
    {
		if (isInit) {
			return;
		}
		DoInit ();

	}

	void DoInit() {
		isInit = true;
		// The true argument includes inactive children.
		particleSystems = GetComponentsInChildren<ParticleSystem> (true);
		animators = GetComponentsInChildren<Animator> (true);
		delayPlayer = GetComponent<UIDelayPlayer> ();

		// The length is computed once here, from the state of the parts at that moment.
		length = EffectLength ();
	}
    /// <summary>
    /// 暂停特效播放
    /// </summary>
    public void Pause()
    {
        InitForRuntime();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            ParticleSystem particle = particleSystems[i];
            // Only playing systems are paused, and Resume plays only the paused ones, so parts
            // that had already ended stay stopped.
            if(particle != null && particle.isPlaying)
            {
                particle.Pause();
            }
        }

        for (int i = 0; i < animators.Length; i++)
        {
            Animator ani = animators[i];
            if(ani != null)
            {
                // Speed 0 freezes animators. Resume restores the speed set by SetEffectSpeed.
                ani.speed = 0;
            }
        }

        if(delayPlayer != null)
        {
            // Stops UIDelayPlayer's clock so pending objects do not appear while the effect is
            // paused.
            delayPlayer.isRuning = false;
        }
    }
    /// <summary>
    /// 继续播放特效
    /// </summary>
    public void Resume()
    {
        InitForRuntime();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            ParticleSystem particle = particleSystems[i];
            if (particle != null && particle.isPaused)
            {
                // Only this system: its children are in the array too, so one that had ended
                // stays stopped.
                particle.Play(false);
            }
        }

        for (int i = 0; i < animators.Length; i++)
        {
            Animator ani = animators[i];
            if (ani != null)
            {
                ani.speed = effectSpeed;
            }
        }

        if (delayPlayer != null)
        {
            delayPlayer.isRuning = true;
        }
    }

    /// <summary>
    /// 获取特效长度
    /// </summary>
    public float GetEffectLength()
    {
        InitForRuntime();
        return length;
    }

    public void SetEffectSpeed(float speed)
    {
        InitForRuntime();
        effectSpeed = speed;

        for (int i = 0; i < particleSystems.Length; i++)
        {
            ParticleSystem particle = particleSystems[i];
            if (particle != null)
            {
                // playbackSpeed scales particle time, e.g. 2 plays twice as fast.
                particle.playbackSpeed = speed;
            }
        }

        for (int i = 0; i < animators.Length; i++)
        {
            Animator ani = animators[i];
            if (ani != null)
            {
                ani.speed = speed;
            }
        }
    }

    /// <summary>
    /// Returns the latest finishing time of any part, in seconds. It returns -1 as soon as an
    /// enabled particle system loops or an animator's current state on layer 0 loops.
    /// </summary>
    private float EffectLength()
    {
        float len = 0;

        foreach (ParticleSystem particle in particleSystems)
        {
            // Systems with emission turned off do not count.
            if (!particle.emission.enabled){continue;} 
            
            if (particle.main.loop) return -1;

            float wt = 0;
            // With no continuous emission only bursts remain, so the time is the delay plus the
            // particle lifetime. Otherwise emission runs for the duration, and the last particle
            // lives one more lifetime.
            if (particle.emission.rateOverTimeMultiplier <= 0)
            {
                wt = particle.main.startDelayMultiplier + particle.main.startLifetimeMultiplier;
            }
            else
            {
                // Example: delay 0.2, duration 1 and lifetime 0.5 give 1.7.
                wt = particle.main.startDelayMultiplier + particle.duration + particle.startLifetime;
            }

            // Delay entries aimed at an object of the same name, and entries with no target, add
            // their delay; e.g. a matching 0.3 turns 1.7 into 2.0.
            if (delayPlayer != null && delayPlayer.delayDataList != null)
            {
                for (int l = 0; l < delayPlayer.delayDataList.Length; l++)
                {
                    var data = delayPlayer.delayDataList[l];
                    if (data.targetObject != null)
                    {
                        if (particle.name.Equals(data.targetObject.name))
                        {
                            wt += data.delayTime;
                        }
                    }
                    else
                    {
                        wt += data.delayTime;
                    }
                }
            }

            if (wt > len)
            {
                len = wt;
            }
        }

        if (animators != null)
        {
            foreach (Animator ani in animators)
            {
                float wt = 0;
                // Uses the state the animator is in when DoInit runs.
                AnimatorStateInfo info = ani.GetCurrentAnimatorStateInfo(0);
                if (info.loop) return -1;
                wt += info.length;
                if (delayPlayer != null && delayPlayer.delayDataList != null)
                {
                    for (int l = 0; l < delayPlayer.delayDataList.Length; l++)
                    {
                        var data = delayPlayer.delayDataList[l];
                        if (data.targetObject != null)
                        {
                            if (ani.name.Equals(data.targetObject.name))
                            {
                                wt += data.delayTime;
                            }
                        }
                        else
                        {
                            wt += data.delayTime;
                        }
                    }
                }
                if (wt > len)
                {
                    len = wt;
                }
            }
        }

        return len;
    }

}
