// Stands in for the host CMS's API: the entity layer; the plug-in only names these.
using QuaraNo.Orm.Entities;

namespace QuaraNo.Orm.Entities
{
    public interface iEntityField
    {
    }

    /// <summary>
    /// A field of an entity table, by its table and column name.
    /// </summary>
    public sealed record EntityField(string Name) : iEntityField;

    /// <summary>
    /// The ORM's access to entities; passed on where a value may come from stored entities.
    /// </summary>
    public class EntityHelper
    {
    }
}

namespace QuaraNo.Cms.Entities
{
    public static class DomainFields
    {
        public static readonly iEntityField DateModified = new EntityField("Domain.DateModified");
    }

    public static class DomainDnsFields
    {
        public static readonly iEntityField DateModified = new EntityField("DomainDns.DateModified");
    }
}
