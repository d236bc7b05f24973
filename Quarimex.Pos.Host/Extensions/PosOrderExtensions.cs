/*
 * Maps an incoming order contract onto an existing PosOrder and, optionally, binds an
 * authenticated guest to it. UpdateFromDto overwrites times, number, sums and items from the
 * contract and derives the all-discounts total from the items. It switches the discount mode only
 * when the request flag asks, then passes any guest result to UpdateGuest. UpdateGuest is also
 * public on its own: it binds a guest when none is set, rebinds and logs when the guest id
 * differs, and otherwise leaves the order as is.
 */
using System.Linq;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Converters;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Guests;
using braratroNet.Common.Logging;
using Brarovo.Framework.Common;

namespace Quarimex.Pos.Host.Extensions
{
    public static class PosOrderExtensions
    {
        /// <summary>
        /// Used only by UpdateGuest to record a guest rebinding.
        /// </summary>
        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(PosOrderExtensions));
        
        /// <summary>
        /// Обновляет заказ данными из контракта
        /// </summary>
        /// <param name="order">Заказ</param>
        /// <param name="dto">Контракт</param>
        /// <param name="authGuestResult"></param>
        /// <param name="requestDiscountsMode"></param>
        public static void UpdateFromDto(this PosOrder order, Order dto, AuthGuestResult authGuestResult, Contracts.Data.DiscountsMode requestDiscountsMode)
        {
            order.CloseTime = dto.CloseTime;
            // ToArray runs before Set, so ToBo receives the order id and a snapshot of the current
            // items before the collection is replaced.
            order.Items.Set(dto.Items.ToBo(order.Id, order.Items.ToArray()));
            order.Number = dto.Number;
            order.OpenTime = dto.OpenTime;
            order.PointOfSaleGroupName = dto.PointOfSaleGroupName;
            order.Sum = dto.Sum;
            order.SumAfterDiscount = dto.SumAfterDiscount;
            // Computed from the items rather than copied from the contract, with a per-item
            // fallback to SumAfterDiscount when SumAfterAllDiscounts is null. Example: items
            // (null, 90) and (45, 50) give 90 + 45 = 135.
            order.SumAfterAllDiscounts = dto.Items.Sum(i => i.SumAfterAllDiscounts ?? i.SumAfterDiscount);
            
            // HasFlag treats the request mode as flags. Only the SetExternalDiscounts flag changes
            // the mode; otherwise the previous value is kept, so this line never switches to any
            // other mode.
            order.DiscountsMode = requestDiscountsMode.HasFlag(Contracts.Data.DiscountsMode.SetExternalDiscounts)
                ? Domain.BO.DiscountsMode.SetExternalDiscounts
                : order.DiscountsMode;

            // A null result leaves the guest binding unchanged.
            if (authGuestResult != null)
                UpdateGuest(order, authGuestResult);
        }

        /// <summary>
        ///  Обновляет гостя - используется для инициализации гостя в случае, когда заказ существует, но связи гостя с
        ///  ним нет
        /// </summary>
        /// <param name="order">Заказ</param>
        /// <param name="authGuestResult"> Результат привязки гостя к заказу </param>
        public static void UpdateGuest(PosOrder order, AuthGuestResult authGuestResult)
        {
            // A failed authorization leaves the existing binding as it is.
            if (!authGuestResult.Success)
                return;

            var newGuest = authGuestResult.Guest;
            var newAuthCredential = authGuestResult.AuthCredential;
            var newAuthType = authGuestResult.AuthType;

            // First binding is made silently, without a log entry.
            if (!order.GuestId.HasValue)
            {
                order.GuestId = newGuest.Id;
                order.AuthCredential = newAuthCredential;
                order.AuthType = newAuthType;
                return;
            }

            // When the guest id is the same, credential and auth type are not refreshed even if
            // they differ. On a different guest, the log call runs before the overwrite so it
            // records the old values.
            if (order.GuestId != newGuest.Id)
            {
                Log.InfoFormat(
                    "Updating order's guest binding. Order id {0}. Before: {1} ({2}:{3}), after: {4} ({5}:{6}).",
                    order.Id, order.GuestId, order.AuthType, order.AuthCredential,
                    newGuest, newAuthType, newAuthCredential);
                order.GuestId = newGuest.Id;
                order.AuthCredential = newAuthCredential;
                order.AuthType = newAuthType;
            }
        }
    }
}
