/// <summary>
/// RoadTemplate 静态数据
/// </summary>
public class RoadTemplateManager : TemplateManager<RoadTemplate>
{
    public RoadTemplateManager() : base("Road", t => t.m_nId)
    {
    }
}
