/*
 * Plays the game's sound effects and coin pickups, and switches the music object on and off, as a
 * scene singleton reached through Instance. Clips are either assigned in the inspector or loaded
 * from Resources by LoadSfx in Start. Start loads the gameplay set or the UI set depending on the
 * scene, and loads nothing at Low quality. Most effects go through one shared AudioSource (sound),
 * with a second one for move sounds; a repeat of the same clip is dropped until 30% of it has
 * played. At High quality, coin pickups instead use a small pool of Audio players created in
 * Awake, and the pitch rises along a chain of quick pickups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public AudioClip buttonClick;
    public AudioClip getCoin;
    public AudioClip moveRound;
    public AudioClip jumpDown;
    public AudioClip jumpUp;
    public AudioClip blastTarget;
    public AudioClip shoot;
    public AudioClip blast;
    public AudioClip getBoost;
    public AudioClip elevator;
    public AudioClip collider;
    public AudioClip getBoxItem;
    public AudioClip buy;
    public AudioClip levelUp;
    public AudioClip openBox;
    
    public AudioClip[] star;

    //Sound Queue
    public List<Audio> audioList;
    /// <summary>
    /// Number of pooled Audio players built in Awake at High quality; when all are busy a coin
    /// sound is dropped.
    /// </summary>
    public int audioListSize = 5;
    /// <summary>
    /// Maps the coin chain position (0 to 1) to an exponent; PlayGetCoin raises 2 to it, so a curve
    /// value of 1 means twice the base pitch.
    /// </summary>
    public AnimationCurve compressCurve;
    public static AudioManager Instance { get; private set; }
    internal bool isMusicOn = true;
    internal bool isSoundOn = true;
    public GameObject music;

    public AudioSource sound;
    public AudioSource coinSound;
    public AudioSource moveSound;

    // Used For Music
    private int[] pentatonicScale = new int[] { 
        12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28 
    };
    private int lastFrame = -1;

    // Used For getCoin
    private float lastCoinTime;
    private int CoinSequenceID;

    private int s1;

    /// <summary>
    /// A second instance logs an error but still runs its own setup, and Instance keeps pointing at
    /// the first. The pool is created only at High quality, so audioList stays unset otherwise;
    /// only the High branch of PlayGetCoin uses it.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Debug.LogError("Too many AudioManager!");

        if (QualityManager.CurrentQuality == Quality.High)
        {
            audioList = new List<Audio>(audioListSize);
            for (int i = 0; i < audioListSize; ++i)
            {
                audioList.Add(new Audio(this));
            }
        }
    }

    void Start ()
    {
        isMusicOn = PlayerDataManager.instance.playerData.isMusicOn;
        isSoundOn = PlayerDataManager.instance.playerData.isSoundOn;
        SetMusic(isMusicOn);

        // The else pairs with the inner if. Above Low quality, the game scene loads gameplay clips
        // and any other scene loads UI clips. At Low nothing is loaded and those fields stay as
        // assigned.
        if (QualityManager.CurrentQuality != Quality.Low)
            if (Application.loadedLevel == GlobalDefine.Game_Scene)
                PreLoad_Game();
            else
                PreLoad_UI();
    }
    void PreLoad_UI()
    {
        if (openBox == null)
            openBox = LoadSfx("OpenBox");
        if (buy == null)
            buy = LoadSfx("buy");
        if (getBoxItem == null)
            getBoxItem = LoadSfx("GetBoxItem");
        if (levelUp == null)
            levelUp = LoadSfx("LevelUp");
    }
    void PreLoad_Game()
    {
        if (jumpDown == null)
            jumpDown = LoadSfx("JumpDown");
        if (jumpUp == null)
            jumpUp = LoadSfx("JumpUp");
        if (moveRound == null)
            moveRound = LoadSfx("MoveRound");
        if (blastTarget == null)
            blastTarget = LoadSfx("BlastTarget");
        if (blast == null)
            blast = LoadSfx("Blast");
        if (shoot == null)
            shoot = LoadSfx("Shoot");
        if (getBoost == null)
            getBoost = LoadSfx("GetBoost");
        if (elevator == null)
            elevator = LoadSfx("Elevator");
        // The collision clip depends on the selected character: character 0 loads WomanCollider
        // and any other value loads ManCollider. It is chosen once, while the field is still
        // empty.
        if (collider == null)
        {
            if (PlayerDataManager.instance.playerData.currentCharacter == 0)
                collider = LoadSfx("WomanCollider");
            else
                collider = LoadSfx("ManCollider");
        }
        if (openBox == null)
            openBox = LoadSfx("OpenBox");
        if (getBoxItem == null)
            getBoxItem = LoadSfx("GetBoxItem");
    }

    // Button
    public void ButtonClick()
    {
        PlaySfx(buttonClick, 0.8f);
    }

    //Star
    public void PlayStar(int idx)
    {
        // idx must lie within the star array, or the indexing throws.
        PlaySfx(star[idx] , 0.8f);
    }

    //Music
    public void SetMusic(bool on)
    {
        if(on)
        {
            // Does nothing when no music object is assigned.
            if (music)
                music.SetActiveRecursively(true);
        }
        else
        {
            if(music)
                music.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Restarts the coin AudioSource unless it is already playing and under 30% of getCoin's
    /// samples have elapsed. With a 44100-sample clip, a restart is refused until timeSamples
    /// reaches 13230. The check reads getCoin's length, not the clip set on coinSound.
    /// </summary>
    private void JustPlayCoin()
    {
        if (coinSound.isPlaying)
            if (getCoin.samples * 0.3f > coinSound.timeSamples)
                return;

        coinSound.Play();
    }
    public void PlayGetCoin(Vector3 position)
    {
        if (!isSoundOn) return;
               
        switch(QualityManager.CurrentQuality)
        {
            case Quality.Low:
            case Quality.Medium:
                JustPlayCoin();
                break;
            case Quality.High:
                // At High quality at most one coin sound starts per frame, so several coins
                // collected in the same frame make a single sound.
                if (Time.frameCount == lastFrame) return;
                lastFrame = Time.frameCount;
                // A gap longer than CoinTime since the last coin starts a new chain at pitch 1 and
                // a random volume. Otherwise the chain step rises by one, capped at 64, and the
                // pitch is 2 raised to compressCurve at step/64; for example, step 32 evaluates
                // the curve at 0.5.
                if(Time.time > lastCoinTime + GameController.instance.CoinTime)
                {
                    CoinSequenceID = 0;
                    Play(getCoin, Random.Range(0.55f, 0.65f), 1, position);
                }
                else
                {
                    if(CoinSequenceID < 64)
                        ++CoinSequenceID;
                    float pitch = Mathf.Pow(2, compressCurve.Evaluate(CoinSequenceID / 64.0f));
                    Play(getCoin, 0.6f, pitch, position);
                }
                // Updated on every High quality pickup, so a steady stream of coins keeps the
                // chain going.
                lastCoinTime = Time.time;
                break;
        }
    }

    /// <summary>
    /// Uses the first pooled Audio whose available flag is set and runs its playback as a coroutine
    /// on this component. If none is free, the clip is not played.
    /// </summary>
    private void Play(AudioClip clip, float volume, float pitch, Vector3 position)
    {
        Audio audio = null;
        foreach (var item in audioList)
        {
            if (item.available)
            {
                audio = item;
                break;
            }
        }

        if (audio != null)
            StartCoroutine(audio.playAudioClip(clip, volume, pitch, position));
    }

    // Call Sound
    public void PlayJumpDown()
    {
        PlayMoveSound(jumpDown , 1);
    }

    public void PlayJumpUp()
    {
    }

    public void PlayMoveRound()
    {
    }

    public void PlayBlast()
    {
        PlaySfx(blast, 0.8f);
    }

    public void PlayBlastTarget()
    {
        PlaySfx(blastTarget, 0.4f);
    }

    public void PlayShoot()
    {
        PlaySfx(shoot, 0.8f);
    }

    public void GetBoost()
    {
        PlaySfx(getBoost, 0.8f);
    }

    public void Elevator()
    {
        PlaySfx(elevator, 0.8f);
    }

    public void Collider()
    {
        PlaySfx(collider, 0.8f);
    }

    public void PlayOpenBox()
    {
        PlaySfx(openBox, 0.8f);
    }

    public void PlayGetBoxItem()
    {
        PlaySfx(getBoxItem, 0.8f);
    }

    // Call Sound In Other Mothd
    public void PlayLevelUp(bool delay = true)
    {
        if (delay)
            Invoke("LevelUp", 0.2f);
        else
            LevelUp();
    }
    void LevelUp()
    {
        PlaySfx(levelUp, 0.8f);
    }

    /// <summary>
    /// Same delayed pattern as PlayLevelUp, with Invoke calling Buy by name.
    /// </summary>
    public void PlayBuy(bool delay = true)
    {
        if (delay)
            Invoke("Buy", 0.2f);
        else
            Buy();
    }
    void Buy()
    {
        PlaySfx(buy, 0.8f);
    }
    
    /// <summary>
    /// Is Sfx can repeat ,when play prefix audioClip, the audioClip only play once
    /// </summary>
    /// <param name="audioClip">Audio.</param>
    private void PlayMoveSound(AudioClip audioClip,float volume = 0.8f)
    {
        if (!isSoundOn || audioClip == null) return;

        if (moveSound.clip == audioClip && moveSound.isPlaying)
        {
            if (audioClip.samples * 0.3f > moveSound.timeSamples)    //if the last sfx play time is more than 30% sample count, can  paly the new clip
                return;
        }
        moveSound.volume = volume;
        moveSound.clip = audioClip;
        moveSound.Play();
    }

    /// <summary>
    /// Every effect shares one AudioSource, so a new clip replaces whatever is playing. A repeat of
    /// the clip already playing is ignored until 30% of its samples have passed, while a different
    /// clip restarts the source at once.
    /// </summary>
    private void PlaySfx(AudioClip audioClip, float volume = 0.8f)
    {
        if (!isSoundOn || audioClip == null) return;

        if (sound.clip == audioClip && sound.isPlaying)
        {
            if (audioClip.samples * 0.3f > sound.timeSamples)    //if the last sfx play time is more than 30% sample count, can  paly the new clip
                return;
        }
        sound.volume = volume;
        sound.clip = audioClip;
        sound.Play();       
    }

    /// <summary>
    /// Returns null at Low quality, which PlaySfx and PlayMoveSound treat as nothing to play.
    /// Otherwise it loads Resources/AudioClip/&lt;name&gt;, which gives null if no such clip
    /// exists.
    /// </summary>
    public AudioClip LoadSfx(string name)
    {
        if (QualityManager.CurrentQuality == Quality.Low)
            return null;
        else
            return (Resources.Load(string.Format("AudioClip/{0}", name)) as AudioClip);
    }
}
