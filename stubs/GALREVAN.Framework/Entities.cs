// Stand-in for the maker's framework library: the base entities the order service builds on.
using GALREVAN.Framework.Entities.Interfaces;

namespace GALREVAN.Framework.Entities
{
    public class BaseEntity : IBaseEntity
    {
        public Guid ApplicationId { get; set; }

        public DateTime? CreatedOnDate { get; set; }
    }

    public class BaseApplicationEntity : BaseEntity, IApplicationEntity
    {
    }

    public class LabelsObj
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}

namespace GALREVAN.Framework.Entities.Interfaces
{
    public interface IApplicationEntity
    {
        Guid ApplicationId { get; set; }
    }

    public interface IBaseEntity : IApplicationEntity
    {
        DateTime? CreatedOnDate { get; set; }
    }
}

namespace GALREVAN.Framework.Entities.Enums
{
    public enum StatusEnum
    {
        Active,
        Inactive
    }
}
