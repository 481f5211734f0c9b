/*
 * Keeps coin and gem labels in step with PlayerDataManager. On start and on each later enable it
 * writes the current values and subscribes to the change events; on disable it unsubscribes.
 */
using UnityEngine;
/// <summary>
/// 该脚本挂到更新钻石，金币的地方，可以自动更新
/// </summary>
public class CoinGemUpdate : MonoBehaviour
{
    public UILabel gemLabel;
    public UILabel coinLabel;
    bool hasStart;

    void Start()
    {
        Init();
        hasStart = true;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the first enable is skipped and Start's Init subscribes
        // only once.
        if (!hasStart)
        {
            return;
        }
        Init();
    }

    void Init()
    {
        if (coinLabel)
        {
            coinLabel.text = PlayerDataManager.instance.CoinNum.ToString();
            PlayerDataManager.instance.onCoinChange += OnCoinNumChange;
        }
        if (gemLabel)
        {
            gemLabel.text = PlayerDataManager.instance.GemNum.ToString();
            PlayerDataManager.instance.onGemChange += OnGemNumChange;
        }
    }

    /// <summary>
    /// Removes handlers only for assigned labels, matching Init, so enable and disable cycles never
    /// stack handlers.
    /// </summary>
    void OnDisable()
    {
        if (coinLabel)
        {
            PlayerDataManager.instance.onCoinChange -= OnCoinNumChange;
        }
        if (gemLabel)
        {
            PlayerDataManager.instance.onGemChange -= OnGemNumChange;
        }
    }

    void OnCoinNumChange(int num)
    {
        coinLabel.text = num.ToString();
    }

    void OnGemNumChange(int num)
    {
        gemLabel.text = num.ToString();
    }
}
