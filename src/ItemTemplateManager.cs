/// <summary>
/// ItemTemplate 静态数据
/// </summary>
public class ItemTemplateManager : TemplateManager<ItemTemplate>
{
    public ItemTemplateManager() : base("Item", t => t.m_nId)
    {
    }
}
