using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Управляет настройками игры, подключается к элементам интерфеса
/// </summary>
public class SettingsManager : MonoBehaviour {
    /// <summary>
    /// Уникальный экземпляр
    /// </summary>
    private static SettingsManager instance;
    public static SettingsManager Instance
    {
        get {
            // Looks up a scene instance first and only creates a new object when none exists, so
            // callers always get a component.
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsManager>();

                //Если экземпляр не найден, создадим новый.
                if (instance == null)
                    instance = new GameObject("SettingsManager", typeof(SettingsManager)).GetComponent<SettingsManager>();
            }
            return instance;
        }
    }

    [Header("GUI")]
    public Slider soundSlider;
    public Slider musicSlider;

    [Header("Sounds")]
    public AudioSource[] soundEffects;
    public AudioSource music;

    public float soundVolume = 1;
    public float musicVolume = 1;

    void Awake()
    {
        LoadPlayerPrefs();
    }

    /// <summary>
    /// Загружает настройки пользователя
    /// </summary>
    void LoadPlayerPrefs()
    {
        // Defaults to full volume (1) when no value has been saved yet.
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);   

        // An instance created by the Instance getter has no sliders to show the volumes.
        if (soundSlider != null)
            soundSlider.value = soundVolume;
        if (musicSlider != null)
            musicSlider.value = musicVolume;
    }


}
