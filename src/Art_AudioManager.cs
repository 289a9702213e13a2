/*
 * Plays the game's sound clips through four AudioSource components on one GameObject, picked by
 * index: 0 for game sounds, 1 for animation, 2 for background music and 3 for price or bid voice
 * lines. Clips come from the audioClips array and are matched by exact clip name, so each string
 * constant's value must equal a clip's name. Access goes through Instance, which creates the
 * manager from a prefab when none exists; Awake and OnDestroy keep that static reference on a live
 * object. Each play method stops its own source before starting the new clip, so each channel
 * carries one sound at a time.
 */
using System.Collections;
using UnityEngine;

using Random = UnityEngine.Random;

/**
 * 地产大亨_音乐播放管理
 * */
public class Art_AudioManager : MonoBehaviour
{
    #region 游戏音乐Key
    /**
      * 背景音乐
      * */
    public const string Music_Bg = "Music_Bg";

 
    #endregion
    #region 动画音乐
    /**
    * 发放手牌
    * */
    public const string Sound_Handout_Card = "Sound_Handout_Card";

    /**
    * 开始竞拍
    * */
    public const string Sound_StartBidding = "Sound_StartBidding";

    /**
     * 结算：失败了，落寞的曲调
     * */
    public const string Sound_GameOver_Defeat = "Sound_GameOver_Defeat";

    /**
     * 结算：胜利了，高亢的曲调
     * */
    public const string Sound_GameOver_Win = "Sound_GameOver_Win";

    /**
    * 结算：排名
    * */
    public const string Sound_SeasonEnd_Rank1 = "Sound_SeasonEnd_RankOne";
    /// <summary>
    /// As with Rank1, the value spells the rank out ("RankTwo"), and only the value is matched
    /// against clip names.
    /// </summary>
    public const string Sound_SeasonEnd_Rank2 = "Sound_SeasonEnd_RankTwo";
    public const string Sound_SeasonEnd_Rank3 = "Sound_SeasonEnd_RankThree";
    #endregion

    #region 游戏动作

    /**
     * 点击返回或者敲冰
     * */
    public const string Sound_Btn_BackOrSkip = "Sound_Btn_BackOrSkip";

    /**
     * 点击叫价 
     * */
    public const string Sound_Btn_BidPrice = "Sound_Btn_BidPrice";

    /**
     * 当前地产被人击槌拿走
     * */
public const string Sound_Btn_HitCard="Sound_Btn_HitCard";

    /**
     *叫价动作提醒，提醒他人出价
     * */
    public const string Sound_ActionHint_Self = "Sound_ActionHint_Self";

    /**
    *一轮竞拍结束，获得手牌
    * */
    public const string Sound_BidEnd_GetCard = "Sound_BidEnd_GetCard";

    /**
     * 倒计时5
     * */
    public const string Sound_CountDown_Time5 = "Sound_CountDown_Time5";

    /**
     * 倒计时10
     * */
    public const string Sound_CountDown_Time10 = "Sound_CountDown_Time10";

    /**
     * 获得各种金币
     * */
    public const string Sound_Gold_Get = "Sound_Gold_Get";

    /**
     * 失去各种金币
     * */
    public const string Sound_Gold_Losed = "Sound_Gold_Losed";

    /**
    * 新赛季开始
    * */
    public const string Sound_NewSeason_Start = "Sound_NewSeason_Start";

    /**
     * 槌子击中台子
     * */
    public const string Sound_HammerHit = "Sound_HammerHit";

    #endregion

    #region 房间表情资源声音
    /**
     * 地产表情 ——联合竞拍
     * */
    public const string Sound_Emoji_BidUnion = "Sound_Emoji_BidUnion";

    /**
     * 地产表情 ——买入失败
     * */
    public const string Sound_Emoji_BuyFail = "Sound_Emoji_BuyFail";

    /**
     * 地产表情 ——买入成功
     * */
    public const string Sound_Emoji_BuySuccess = "Sound_Emoji_BuySuccess";

    /**
     * 地产表情 ——狂扫
     * */
    public const string Sound_Emoji_Frantic = "Sound_Emoji_Frantic";

    /**
     * 地产表情 ——卖出成功
     * */
    public const string Sound_Emoji_SellSuccess = "Sound_Emoji_SellSuccess";

    #endregion

    #region 地产信息消息
    /** 地产信息消息开始 */
    public const string Soun_Land0 = "Soun_Land0";
    /// <summary>
    /// Names of this form are also built at run time as "Soun_Land" + landType in
    /// PlayMusicBidedType, so the prefix spelling must stay as it is.
    /// </summary>
    public const string Soun_Land1 = "Soun_Land1";
    public const string Soun_Land2 = "Soun_Land2";
    public const string Soun_Land3 = "Soun_Land3";
    public const string Soun_Land4 = "Soun_Land4";
    #endregion

    #region 竞价类型
    /** 地产明价 */
    public const string Sound_BidType_Dark = "Sound_BidType_Dark";
    /** 地产竞标 */
    public const string Sound_BidType_Fixed = "Sound_BidType_Fixed";
    /** 地产公价 */
    public const string Sound_BidType_Public = "Sound_BidType_Public";
    /** 地产一口价 */
    public const string Sound_BidType_RoundOne = "Sound_BidType_RoundOne";
    /** 地产联合 */
    public const string Sound_BidType_Union = "Sound_BidType_Union";
    #endregion

    #region 点击按钮
    /** 不要 */
    public const string Sound_Btn_GiveUp0 = "Sound_Btn_GiveUp0";
    /// <summary>
    /// PlayMusicGiveUp builds this name and GiveUp0 by appending 0 or 1 to "Sound_Btn_GiveUp"; the
    /// BidPrice pair below is built the same way.
    /// </summary>
    public const string Sound_Btn_GiveUp1 = "Sound_Btn_GiveUp1";
    /** 叫价 */
    public const string Sound_BidPrice_Big0 = "Sound_BidPrice_Big0";
    public const string Sound_BidPrice_Big1 = "Sound_BidPrice_Big1";
    #endregion

    /// <summary>
    /// Instance, Awake and OnDestroy all share this reference. The first manager to wake claims it,
    /// and any later one leaves it alone.
    /// </summary>
    public static Art_AudioManager instance = null;
    /// <summary>
    /// GetAudioClip searches this array by name and skips null entries.
    /// </summary>
    public AudioClip[] audioClips;
    /// <summary>
    /// The four source fields are reassigned from GetComponents on every play or stop call, so they
    /// only remember the last source each channel used.
    /// </summary>
    private AudioSource gameAudioSource; //游戏音频
    private AudioSource animAudioSource; //动画音频
    private AudioSource bgAudioSource; //背景音频
    private AudioSource priceOrBidAudioSource; //报价|竞标 等音频
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;
    private static readonly object lockHeler = new object();

    public static Art_AudioManager Instance
    {
        get
        {
            // This is a double-checked lock, so two threads cannot both instantiate the prefab
            // while the reference is empty.
            if (instance == null)
            {
                lock (lockHeler)
                {
                    if (instance == null)
                    {
                        GameObject obj = GameObject.Instantiate(Art_Game.Instance().resourceRoot.prefab_AudioManager);
                        instance = obj.GetComponent<Art_AudioManager>();
                    }
                }
            }
            return instance;
        }
    }


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDestroy()
    {
        // Only the registered instance clears the reference, so destroying a second copy keeps the
        // live manager. Once the real one is gone, the next Instance call builds a new one.
        if (instance == this)
        {
            instance = null;
        }
    }

    /*
    * 播放游戏音频
    * */
    public void PlayGameSound(string soundFile)
    {
        if (!CommonFunc.EnablePlayAudio())
        {
            return;
        }
        // A null or empty name plays nothing.
        if (soundFile == null || soundFile.Equals(string.Empty))
        {
            return;
        }

        // Index 0 here, and indexes 1 to 3 in the other channels, require the prefab to carry at
        // least four AudioSources in channel order; with fewer, the lookup throws
        // IndexOutOfRangeException.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        gameAudioSource = audioSources[0];
        if (gameAudioSource.isPlaying)
        {
            gameAudioSource.Stop();
        }
        // GetAudioClip returns null for an unknown name, and the source is then given a null clip.
        gameAudioSource.clip = GetAudioClip(soundFile);
        gameAudioSource.Play();

    }

    public void StopGameSound()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        gameAudioSource = audioSources[0];
        if (gameAudioSource.isPlaying)
        {
            gameAudioSource.Stop();
        }
    }

    /*
   * 播放动画音频
   * */
    public void PlayAnimSound(string soundFile)
    {
        if (!CommonFunc.EnablePlayAudio())
        {
            return;
        }
        if (soundFile == null || soundFile.Equals(string.Empty))
        {
            return;
        }

        AudioSource[] audioSources = GetComponents<AudioSource>();
        animAudioSource = audioSources[1];
        if (animAudioSource.isPlaying)
        {
            animAudioSource.Stop();
        }
        animAudioSource.clip = GetAudioClip(soundFile);
        animAudioSource.Play();
    }

    /** 关闭动画音频*/
    public void StopAnimSound()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        animAudioSource = audioSources[1];
        if (animAudioSource.isPlaying)
        {
            animAudioSource.Stop();
        }
    }

    /**
  * 播放背景音频
  */
    public void PlayBackGroundSound()
    {
        // Background music has its own enable switch, separate from EnablePlayAudio, which the
        // other channels check.
        if (!CommonFunc.EnablePlayBackgroundMusic())
        {
            return;
        }

        AudioSource[] audioSources = GetComponents<AudioSource>();
        bgAudioSource = audioSources[2];
        if (bgAudioSource.isPlaying)
        {
            bgAudioSource.Stop();
        }
        bgAudioSource.clip = GetAudioClip(Music_Bg);
        bgAudioSource.Play();
    }

    /*
     * 关闭背景音频
     * */
    public void StopBackGroundSound()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        bgAudioSource = audioSources[2];
        if (bgAudioSource.isPlaying)
        {
            bgAudioSource.Stop();
        }
    }

    /*
    * 播放报价或者竞拍时候的音频
    */
    private void PlayGamePriceOrBidSound(string audioName)
    {
        // Unlike the public play methods, this one does not reject an empty name; an unmatched
        // name just yields a null clip.
        if (!CommonFunc.EnablePlayAudio())
        {
            return;
        }

        AudioSource[] audioSources = GetComponents<AudioSource>();
        priceOrBidAudioSource = audioSources[3];
        if (priceOrBidAudioSource.isPlaying)
        {
            priceOrBidAudioSource.Stop();
        }
        priceOrBidAudioSource.clip = GetAudioClip(audioName);
        priceOrBidAudioSource.Play();
    }


    /*
     * 关闭报价或者竞标时候的音频
     * */
    public void StopGamePriceOrBidSound()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        priceOrBidAudioSource = audioSources[3];
        if (priceOrBidAudioSource.isPlaying)
        {
            priceOrBidAudioSource.Stop();
        }
    }

    public AudioClip GetAudioClip(string audioName)
    {
        AudioClip audioClip = null;
        if (audioName == null)
        {
            return audioClip;
        }
        // This is a linear search where the first match wins, so duplicate clip names resolve to
        // the earlier array entry.
        for (int i = 0; i < audioClips.Length; i++)
        {
            AudioClip oneClip = audioClips[i];
            if (oneClip != null)
            {
                if (oneClip.name.Equals(audioName))
                {
                    audioClip = oneClip;
                    break;
                }
            }
        }

        return audioClip;
    }

    /*
     * 关闭所有音频
     * */
    public void StopAllSound()
    {
        // Stops all four channels without checking any enable switch.
        StopAnimSound();
        StopGameSound();
        StopBackGroundSound();
        StopGamePriceOrBidSound();
    }

    #region 共用的 点击不要 和 叫价 时候的音频

    /*
     * 点击不要 0 1 中按照随机取一个音效
     * */
    public void PlayMusicGiveUp()
    {
        // The int overload of Random.Range excludes its maximum, so this gives 0 or 1 and names
        // Sound_Btn_GiveUp0 or Sound_Btn_GiveUp1.
        int randomNum = UnityEngine.Random.Range(0, 2);
        string clipName = "Sound_Btn_GiveUp" + randomNum;
        PlayGamePriceOrBidSound(clipName);
    }

    /*
     * 叫价 大  0 1随机
     * */
    public void PlayMusicBidPrice()
    {
        // As above, this picks Sound_BidPrice_Big0 or Sound_BidPrice_Big1 at random.
        int randomNum = UnityEngine.Random.Range(0, 2);
        string clipName = "Sound_BidPrice_Big" + randomNum;
        PlayGamePriceOrBidSound(clipName);
    }


    /**
     * 播放地产音频
     * landType:音频类型 0 1 2 3 4
     * bidWay:竞价类型不同需要播放不同的音频，0 1 2 3 4 5 6
     */
    public void PlayMusicBidType(int landType, int bidWay)
    {
        StartCoroutine(PlayMusicBidedType(landType, bidWay));
    }

    private IEnumerator PlayMusicBidedType(int landType, int bidWay)
    {
        // For example, landType 3 plays "Soun_Land3". After 1.5 seconds the bid-type clip replaces
        // it on the same source and cuts it off if it is still playing.
        string musicName_Land = "Soun_Land" + landType;
        PlayGamePriceOrBidSound(musicName_Land);
        yield return new WaitForSeconds(1.5f);
        // Only Art_BidType values 1 to 5 have a clip here; FIXED_PRICE (6) or any other value
        // plays only the land clip.
        switch (bidWay)
        {
            case Art_BidType.BID_TYPE_PRICE_PUBLIC: //竞拍公开
                PlayGamePriceOrBidSound(Art_AudioManager.Sound_BidType_Public);
                break;
            case Art_BidType.BID_TYPE_ROUND_ONE: //竞拍一口价
                PlayGamePriceOrBidSound(Art_AudioManager.Sound_BidType_RoundOne);
                break;
            case Art_BidType.BID_TYPE_PRICE_DARK: //竞拍明价
                PlayGamePriceOrBidSound(Art_AudioManager.Sound_BidType_Dark);
                break;
            case Art_BidType.BID_TYPE_PRICE_FIXED: //竞拍定价
                PlayGamePriceOrBidSound(Art_AudioManager.Sound_BidType_Fixed);
                break;
            case Art_BidType.BID_TYPE_PRICE_UNION: //竞拍联合
                PlayGamePriceOrBidSound(Art_AudioManager.Sound_BidType_Union);
                break;
        }
        yield return null;
    }

    #endregion
}
