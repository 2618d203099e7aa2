// 商品特殊事件
public class CommodityEvent
{
    public enum CommodityEventId
    {
        None = 0,
        //折扣
        Discount =1,
        //赠品
        Handsel =2,
    }

    /// <summary>
    /// Which special event applies; None (0) means the commodity has no event.
    /// </summary>
    public CommodityEventId eventId;
    public string beginTime;   //毫秒
    public string endTime;     //毫秒
    
}
