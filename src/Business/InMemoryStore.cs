using System.Text.Json;

namespace GALREVAN.OrderService.Business
{
    /// <summary>
    /// Keeps records in process memory, keyed by id. It hands out and keeps copies, as a database
    /// would: a change to a found record counts only once it is saved.
    /// </summary>
    public class InMemoryStore<T> where T : class
    {
        private readonly Dictionary<Guid, T> _items = new();

        public T? Find(Func<T, bool> predicate) => Where(predicate).FirstOrDefault();

        public List<T> Where(Func<T, bool> predicate)
        {
            lock (_items)
                return _items.Values.Where(predicate).Select(Copy).ToList();
        }

        public T Save(Guid id, T item)
        {
            lock (_items)
                _items[id] = Copy(item);
            return Copy(item);
        }

        private static T Copy(T item)
        {
            return (T)JsonSerializer.Deserialize(JsonSerializer.Serialize(item, item.GetType()), item.GetType())!;
        }
    }

    public static class ListExtensions
    {
        /// <summary>
        /// Replaces the first item that matches, else adds the item at the end.
        /// </summary>
        public static void ReplaceOrAdd<T>(this List<T> list, T item, Predicate<T> match)
        {
            var index = list.FindIndex(match);
            if (index < 0)
                list.Add(item);
            else
                list[index] = item;
        }
    }
}
