/// <summary>
/// Holds one parsed card record (ID, type 0–4, name and bid type 1–5), as Art_CardHelper fills it.
/// </summary>
public class Art_Card_Data
{
    public int ID;
    public int type;//0登科,1泰远,2白梨园,3黄土,4宝绿
    public int bidType;//1.公开，2.一口价，3.明价，4.定价，5.联合
    public string name;
}
