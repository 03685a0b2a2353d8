/// <summary>
/// MotoTemplate 静态数据
/// </summary>
public class MotoTemplateManager : TemplateManager<MotoTemplate>
{
    public MotoTemplateManager() : base("Moto", t => t.m_nId)
    {
    }
}
