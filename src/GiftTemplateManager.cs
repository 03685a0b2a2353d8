/// <summary>
/// GiftTemplate 静态数据
/// </summary>
public class GiftTemplateManager : TemplateManager<GiftTemplate>
{
    public GiftTemplateManager() : base("Gift", t => t.m_nId)
    {
    }
}
