/// <summary>
/// Plain data for an ingot exchange: counts, ingot cost and money received.
/// </summary>
public class IngotExData
{
    public int exchangedNumber;
    public int exchangeMaxNumber;
    public bool isExchange;
    public int consumeIngot;
    public int extraGetMoney;
    public int getMoney;
    public int curExchangeTimes;
}
