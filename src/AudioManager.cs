/*
 * Serves as a scene-wide audio player. One instance registers itself in a static field, and any
 * extra copy destroys its own GameObject. In Start, it creates one child AudioSource for each
 * configured Sound and stores it under the clip's name. The static PlaySound and StopSound methods
 * then find a source by that name, so they work only after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    
    //定义类型为Sound的List集合，其中Sound是所自定义的类,详见下面[System.Serializable]
    public List<Sound> sounds;

    /// <summary>
    /// Keys are clip asset names, and the AudioName strings must match these names exactly.
    /// </summary>
    public Dictionary<string, AudioSource> audiosDic;

    [System.Serializable]
    public class Sound
    {
        [Header("音频切片")]
        public AudioClip audioClip;

        [Header("音频分组")]
        public AudioMixerGroup Group;

        [Header("音频是否循环")]
        public bool isLoop;
    }

    public void Awake()
    {
        //设置音频管理器为全局唯一
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroying the duplicate keeps the first instance as the one the static methods use.
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        //因为audiosDic还未实例化，所以需要实例化
        audiosDic = new Dictionary<string, AudioSource>();

        //遍历List中的所有Sound
        foreach (Sound s in sounds)
        {
            // Each Sound needs a clip assigned, because its name is used both for the child object
            // and for the dictionary key.
            GameObject soundObj = new GameObject(s.audioClip.name);
            //将soundObj的父物体为AudioManager
            soundObj.transform.SetParent(transform);

            //给soundObj添加AudioSource组件
            AudioSource audioSource = soundObj.AddComponent<AudioSource>();
            audioSource.clip = s.audioClip;

            //从上面定义的Sound类分配这些参数
            audioSource.loop = s.isLoop;
            // Loop and mixer group come from the Sound entry, while the volume below is always set
            // to 0.5 in code.
            audioSource.outputAudioMixerGroup = s.Group;

            //不知道为什么在Inspector上的数字没有生效，所以手动调整
            audioSource.volume = 0.5f;

            //将key-value传入字典中
            audiosDic.Add(s.audioClip.name, audioSource);
        }
    }

    public static void PlaySound(string name)
    {
        //如果字典中不存在要播放的音频则直接返回
        if (!instance.audiosDic.ContainsKey(name))
        {
            Debug.Log("没有找到" + name + "音频");
            return;
        }

        instance.audiosDic[name].Play();
    }

    public static void StopSound(string name)
    {
        //如果字典中不存在要停止的音频则直接返回
        if (!instance.audiosDic.ContainsKey(name))
        {
            Debug.Log("没有找到" + name + "音频");
            return;
        }

        instance.audiosDic[name].Stop();
    }
}
