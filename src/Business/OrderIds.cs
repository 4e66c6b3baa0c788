/*
 * Wraps order and form Guids in distinct value types, so passing one kind of id where the other is
 * expected does not compile.
 */
namespace GALREVAN.OrderService.Business
{
    public readonly record struct OrderId(Guid Value)
    {
        /// <summary>
        /// The conversion is explicit only, so a bare Guid needs a cast.
        /// </summary>
        public static explicit operator OrderId(Guid value) => new(value);
    }

    public readonly record struct OrderFormId(Guid Value)
    {
        public static explicit operator OrderFormId(Guid value) => new(value);
    }
}
