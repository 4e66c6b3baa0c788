// Stand-in for the maker's framework library: metadata carried by orders and their details.
namespace GALREVAN.Framework.Entities.Metadata
{
    public class MetadataValue
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    public interface IMetadataContentObjs
    {
        string MetaContentType { get; set; }

        List<MetadataValue> MetadataContentObjs { get; set; }
    }
}
