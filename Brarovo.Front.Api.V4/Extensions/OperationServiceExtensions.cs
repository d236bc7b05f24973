/*
 * Wraps each single change to the operation service in one full round trip: open a fresh edit
 * session, queue one change on it, submit that session with the caller's credentials, and, for
 * helpers that return a value, resolve the returned stub against the submit result. Most domain
 * entities such as orders, clients, deliveries and reserves are turned into stubs with
 * ToEntityStub before they reach the edit session. Reference data such as products, discount
 * types, payment types, users, cities and tables are passed as they are. The class has no fields,
 * so no state is shared between calls, and each edit session lives only for the call that created
 * it. Helpers that return void drop the submit result.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;
using Brarovo.Front.Api.V4.Data.Organization;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Payments;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.Editors;
using Brarovo.Front.Api.V4.Editors.Stubs;

namespace Brarovo.Front.Api.V4.Extensions
{
    /// <summary>
    /// Each helper opens its own edit session and submits it at once, so two helper calls make two
    /// separate submissions rather than one combined change. To apply several changes together,
    /// build one edit session directly. No helper catches exceptions, so anything thrown by the
    /// edit session or by SubmitChanges reaches the caller.
    /// </summary>
    public static class OperationServiceExtensions
    {
        /// <summary>
        /// Creates a reserve for a single table and returns the reserve as stored after submission.
        /// </summary>
        public static IReserve CreateReserve(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IClient client,
            ITable table,
            ICredentials credentials)
        {
            // Credentials are not given when the session is opened. They enter only at
            // SubmitChanges, which every helper in this class calls right after queuing its one
            // change.
            var editSession = operationService.CreateEditSession();
            // The edit session returns a stub, not the reserve itself. The real reserve exists
            // only after SubmitChanges, which is why it is looked up in the submit result.
            var newReserveStub = editSession.CreateReserve(estimatedStartTime, client.ToEntityStub(), new List<ITable> { table });
            // The submit result is kept here because the created reserve is read from it. Helpers
            // that return nothing drop this value.
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            // Get resolves the stub against this submit's result. It can only be called after
            // SubmitChanges has returned.
            return submitResult.Get(newReserveStub);
        }

        /// <summary>
        /// Creates a banquet for a single table and returns it as an IReserve, the same type that
        /// CreateReserve returns.
        /// </summary>
        public static IReserve CreateBanquet(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IClient client,
            ITable table,
            ICredentials credentials)
        {
            // Follows the same four steps as the single-table CreateReserve. Only the edit-session
            // call differs, CreateBanquet instead of CreateReserve, and the result has the same
            // IReserve type.
            var editSession = operationService.CreateEditSession();
            // The one table is wrapped in a new single-element list, so a call with table T sends
            // the list [T]. The multi-table overload further down passes the caller's own list
            // instead.
            var newReserveStub = editSession.CreateBanquet(estimatedStartTime, client.ToEntityStub(), new List<ITable> { table });
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            // Get is called on this call's own submit result, so the stub resolves against the
            // submission that created the banquet.
            return submitResult.Get(newReserveStub);
        }

        /// <summary>
        /// Single-table form of ChangeReserveTables. It wraps the table in a new one-element list
        /// and calls the same edit-session method that the list overload further down calls.
        /// </summary>
        public static void ChangeReserveTable(
            this IOperationService operationService,
            ITable table,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveTables(new List<ITable> { table }, reserve.ToEntityStub());
            // The submit result is dropped, so this helper gives back no updated reserve.
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the order type on an existing order in one submission. The order type object is
        /// passed as is, while the order goes in as a stub.
        /// </summary>
        public static void SetOrderType(
            this IOperationService operationService,
            IOrderType type,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetOrderType(type, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Adds a named guest to an order and returns the guest as resolved from the submit result.
        /// The name is forwarded without any check on empty or null text in this helper.
        /// </summary>
        public static IOrderItemGuest AddOrderGuest(
            this IOperationService operationService,
            string name,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The value returned here is only a handle for the pending guest in this session. It
            // is used solely as the key for Get after submission.
            var newOrderItemGuestStub = editSession.AddOrderGuest(name, order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemGuestStub);
        }

        /// <summary>
        /// This overload lets the caller choose the new guest's id. The overload above leaves the
        /// id to the edit session.
        /// </summary>
        public static IOrderItemGuest AddOrderGuest(
            this IOperationService operationService,
            Guid id,
            string name,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The id is forwarded together with the name and the order stub. The returned guest is
            // resolved the same way as in the overload without id.
            var newOrderItemGuestStub = editSession.AddOrderGuest(id, name, order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemGuestStub);
        }

        /// <summary>
        /// Sets the expected number of guests on an order. The int is passed through without a
        /// range check here, so a zero or negative count reaches the edit session as given.
        /// </summary>
        public static void ChangeEstimatedOrderGuestsCount(
            this IOperationService operationService,
            int estimatedGuestsCount,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Only the count and the order stub are sent. The result of SubmitChanges is not kept.
            editSession.ChangeEstimatedOrderGuestsCount(estimatedGuestsCount, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Adds a product line of the given decimal amount for one guest of an order and returns
        /// the line from the submit result. The product is passed as is, while the order and the
        /// guest go in as stubs.
        /// </summary>
        public static IOrderItemProduct AddOrderItemProduct(
            this IOperationService operationService,
            decimal amount,
            IProduct product,
            IOrder order,
            IOrderItemGuest guest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Of the four AddOrderItemProduct overloads, this one passes neither an id nor a
            // course. Each of the others adds one or both, always ahead of the product argument.
            var newOrderItemProductStub = editSession.AddOrderItemProduct(amount, product, order.ToEntityStub(),
                guest.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemProductStub);
        }

        /// <summary>
        /// Same as the overload without id, but the caller supplies the new item's id.
        /// </summary>
        public static IOrderItemProduct AddOrderItemProduct(
            this IOperationService operationService,
            Guid id,
            decimal amount,
            IProduct product,
            IOrder order,
            IOrderItemGuest guest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The id comes first in the edit-session call, ahead of the amount, matching the order
            // of this helper's parameters.
            var newOrderItemProductStub = editSession.AddOrderItemProduct(id, amount, product, order.ToEntityStub(),
                guest.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemProductStub);
        }

        /// <summary>
        /// The caller supplies both the id and the course of the new product line.
        /// </summary>
        public static IOrderItemProduct AddOrderItemProduct(
            this IOperationService operationService,
            Guid id,
            decimal amount,
            OrderItemCourse course,
            IProduct product,
            IOrder order,
            IOrderItemGuest guest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Both the id and the course are forwarded. The course sits between the amount and the
            // product, as in the overload without id.
            var newOrderItemProductStub = editSession.AddOrderItemProduct(id, amount, course, product,
                order.ToEntityStub(), guest.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemProductStub);
        }

        /// <summary>
        /// Sets the course without choosing an id.
        /// </summary>
        public static IOrderItemProduct AddOrderItemProduct(
            this IOperationService operationService,
            decimal amount,
            OrderItemCourse course,
            IProduct product,
            IOrder order,
            IOrderItemGuest guest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The course is placed right after the amount, the same position it takes in the
            // overload with id.
            var newOrderItemProductStub = editSession.AddOrderItemProduct(amount, course, product, order.ToEntityStub(),
                guest.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemProductStub);
        }

        /// <summary>
        /// Adds a modifier line under an existing product line and returns it from the submit
        /// result. The modifier is an IProduct and its parent group an IProductGroup, both passed
        /// as is. The order and the product line go in as stubs.
        /// </summary>
        public static IOrderItemModifier AddOrderItemModifier(
            this IOperationService operationService,
            int amount,
            IProduct modifier,
            IProductGroup parentGroup,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The order and the product line are both sent, so the edit session receives the order
            // as well as the line that the modifier is attached to.
            var newOrderItemModifierStub = editSession.AddOrderItemModifier(amount, modifier, parentGroup,
                order.ToEntityStub(), orderItemProduct.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemModifierStub);
        }

        /// <summary>
        /// The caller supplies the id of the new modifier line. The amount is an int here, unlike
        /// the decimal amount of product lines.
        /// </summary>
        public static IOrderItemModifier AddOrderItemModifier(
            this IOperationService operationService,
            Guid id,
            int amount,
            IProduct modifier,
            IProductGroup parentGroup,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Apart from the leading id, the arguments match the overload without id, in the same
            // order.
            var newOrderItemModifierStub = editSession.AddOrderItemModifier(id, amount, modifier, parentGroup,
                order.ToEntityStub(), orderItemProduct.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newOrderItemModifierStub);
        }

        /// <summary>
        /// Returns the product line as stored after the amount change, resolved from the submit
        /// result.
        /// </summary>
        public static IOrderItemProduct ChangeOrderItemProductAmount(
            this IOperationService operationService,
            decimal amount,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // This is a change helper that keeps the submit result, because the stub returned for
            // the changed line is what Get resolves.
            var changedOrderItemProductStub =
                editSession.ChangeOrderItemProductAmount(amount, orderItemProduct.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(changedOrderItemProductStub);
        }

        /// <summary>
        /// Sets the course of a product line. Only the line's stub is sent, without the order,
        /// unlike ServeOrderItemProduct, which sends both.
        /// </summary>
        public static void ChangeOrderItemProductCourse(
            this IOperationService operationService,
            OrderItemCourse course,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeOrderItemProductCourse(course, orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Moves a product line to another guest. No order is passed, unlike
        /// MoveOrderItemProductToAnotherOrder further down, which also takes the destination order.
        /// </summary>
        public static void MoveOrderItemProduct(
            this IOperationService operationService,
            IOrderItemProduct product,
            IOrderItemGuest destinationGuest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.MoveOrderItemProduct(product.ToEntityStub(), destinationGuest.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Returns the modifier line as stored after the change. The order and the parent product
        /// are passed along with the modifier.
        /// </summary>
        public static IOrderItemModifier ChangeOrderItemModifierAmount(
            this IOperationService operationService,
            int amount,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            IOrderItemModifier orderItemModifier,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The modifier is identified together with its order and parent product line. All
            // three go in as stubs, in the order order, product line, modifier.
            var changedOrderItemModifierStub = editSession.ChangeOrderItemModifierAmount(amount, order.ToEntityStub(),
                orderItemProduct.ToEntityStub(), orderItemModifier.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(changedOrderItemModifierStub);
        }

        /// <summary>
        /// Marks a product line as served. The line comes first and the order second, which is the
        /// reverse of the delete helpers, where the order comes first.
        /// </summary>
        public static void ServeOrderItemProduct(
            this IOperationService operationService,
            IOrderItemProduct orderItemProduct,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ServeOrderItemProduct(orderItemProduct.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Counterpart of ServeOrderItemProduct with the same argument order. Each is its own
        /// submission, so serving and then unserving makes two submits.
        /// </summary>
        public static void UnserveOrderItemProduct(
            this IOperationService operationService,
            IOrderItemProduct orderItemProduct,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.UnserveOrderItemProduct(orderItemProduct.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The whole list is converted to stubs and handled in one session, so it is submitted
        /// together.
        /// </summary>
        public static void GroupOrderItemProducts(
            this IOperationService operationService,
            List<IOrderItemProduct> orderItemProducts,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The list itself is handed to ToEntityStub. This helper does not check whether it is
            // empty or holds duplicates before sending it.
            editSession.GroupOrderItemProducts(orderItemProducts.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Reverse of GroupOrderItemProducts with the same shape. The list is converted with
        /// ToEntityStub and sent with the order stub in one session.
        /// </summary>
        public static void UngroupOrderItemProducts(
            this IOperationService operationService,
            List<IOrderItemProduct> orderItemProducts,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.UngroupOrderItemProducts(orderItemProducts.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Removes a guest from an order. The order is given first and the guest second, the same
        /// order as in the edit-session call.
        /// </summary>
        public static void DeleteOrderGuest(
            this IOperationService operationService,
            IOrder order,
            IOrderItemGuest guest,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteOrderGuest(order.ToEntityStub(), guest.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The guest is identified by id, not by an IOrderItemGuest.
        /// </summary>
        public static void RenameOrderGuest(
            this IOperationService operationService,
            Guid id,
            string newName,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The id is sent as is. Whether it matches a guest of this order is not checked in
            // this helper.
            editSession.RenameOrderGuest(id, newName, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Deletes a product line from an order, with the order first. A separate helper,
        /// DeletePrintedOrderItemProduct, takes a comment and write-off options in addition to
        /// these arguments.
        /// </summary>
        public static void DeleteOrderItemProduct(
            this IOperationService operationService,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteOrderItemProduct(order.ToEntityStub(), orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Deletes a modifier line. The modifier is identified by its order, its parent product
        /// line and itself, all sent as stubs in that order.
        /// </summary>
        public static void DeleteOrderItemModifier(
            this IOperationService operationService,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            IOrderItemModifier orderItemModifier,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteOrderItemModifier(order.ToEntityStub(), orderItemProduct.ToEntityStub(),
                orderItemModifier.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The comment and write-off options are passed through to the edit session unchanged.
        /// </summary>
        public static void DeletePrintedOrderItemProduct(this IOperationService operationService,
            string comment,
            WriteoffOptions writeoffOptions, IOrder order, IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The comment and the options come before the order and the product line, keeping this
            // helper's parameter order.
            editSession.DeletePrintedOrderItemProduct(comment, writeoffOptions, order.ToEntityStub(),
                orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Modifier form of DeletePrintedOrderItemProduct. It takes the same comment and write-off
        /// options, plus the modifier line after its parent product line.
        /// </summary>
        public static void DeletePrintedOrderItemModifier(
            this IOperationService operationService,
            string comment,
            WriteoffOptions writeoffOptions,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            IOrderItemModifier orderItemModifier,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeletePrintedOrderItemModifier(comment, writeoffOptions, order.ToEntityStub(),
                orderItemProduct.ToEntityStub(), orderItemModifier.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the comment on a product line. The text is passed as given, and this helper does no
        /// check on empty or null text.
        /// </summary>
        public static void ChangeOrderItemComment(
            this IOperationService operationService,
            string comment,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeOrderItemComment(comment, order.ToEntityStub(), orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Removes the comment of a product line. This is a separate edit-session operation from
        /// ChangeOrderItemComment and takes no text.
        /// </summary>
        public static void DeleteOrderItemComment(
            this IOperationService operationService,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteOrderItemComment(order.ToEntityStub(), orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Assigns a waiter to a product line. The waiter is an IUser passed as is, while the order
        /// and the line go in as stubs.
        /// </summary>
        public static void ChangeOrderItemWaiter(
            this IOperationService operationService,
            IUser waiter,
            IOrder order,
            IOrderItemProduct orderItemProduct,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeOrderItemWaiter(waiter, order.ToEntityStub(), orderItemProduct.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Applies a discount type to an order. The discount type is passed as is, not as a stub.
        /// </summary>
        public static void AddDiscount(
            this IOperationService operationService,
            IDiscountType discount,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.AddDiscount(discount, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Like AddDiscount, with a sum placed before the discount type. The decimal is forwarded
        /// without a sign or range check here.
        /// </summary>
        public static void AddFlexibleSumDiscount(
            this IOperationService operationService,
            decimal sum,
            IDiscountType discount,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.AddFlexibleSumDiscount(sum, discount, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The card number and the discount card object are both passed on. This helper does not
        /// check whether they match.
        /// </summary>
        public static void AddDiscountByCardNumber(
            this IOperationService operationService,
            string cardNumber,
            IOrder order,
            IDiscountCard discountCard,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The discount card is the last argument in the edit-session call, after the order
            // stub, and it is not converted to a stub.
            editSession.AddDiscountByCardNumber(cardNumber, order.ToEntityStub(), discountCard);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Combines AddDiscountByCardNumber with a flexible sum. The edit-session call takes card
        /// number, sum, order stub and discount card, in that order.
        /// </summary>
        public static void AddFlexibleSumDiscountByCardNumber(
            this IOperationService operationService,
            string cardNumber,
            decimal sum,
            IOrder order,
            IDiscountCard discountCard,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.AddFlexibleSumDiscountByCardNumber(cardNumber, sum, order.ToEntityStub(), discountCard);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes lists of products and modifiers, either of which may be null, together with the
        /// discount type.
        /// </summary>
        public static void ChangeSelectiveDiscount(
            this IOperationService operationService,
            IOrder order,
            IDiscountType discountType,
            List<IOrderItemProduct> products,
            List<IOrderItemModifier> modifiers,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Null product or modifier lists pass through as null because of the null-conditional
            // calls. This is the only helper that tolerates a null list.
            editSession.ChangeSelectiveDiscount(order.ToEntityStub(), discountType,
                products?.ToEntityStub(), modifiers?.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Removes a discount from an order. The discount item is passed as is, whereas the payment
        /// delete helpers convert their payment item to a stub.
        /// </summary>
        public static void DeleteDiscount(
            this IOperationService operationService,
            IDiscountItem discountItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteDiscount(discountItem, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// additionalData is an untyped object that is passed through as is. The created payment
        /// item is returned from the submit result.
        /// </summary>
        public static IPaymentItem AddPaymentItem(
            this IOperationService operationService,
            decimal paymentSum,
            object additionalData,
            IPaymentType paymentType,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Despite its name, this value is what Get resolves against the submit result. The
            // payment item that is returned comes from that call, not from this variable.
            var paymentItem = editSession.AddPaymentItem(paymentSum, additionalData, paymentType,
                order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(paymentItem);
        }

        /// <summary>
        /// Same shape as AddPaymentItem, but it adds a preliminary payment item.
        /// </summary>
        public static IPaymentItem AddPreliminaryPaymentItem(
            this IOperationService operationService,
            decimal paymentSum,
            object additionalData,
            IPaymentType paymentType,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Resolved the same way as in AddPaymentItem. Only the edit-session method called
            // differs.
            var paymentItem = editSession.AddPreliminaryPaymentItem(paymentSum, additionalData, paymentType,
                order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(paymentItem);
        }

        /// <summary>
        /// isProcessed is passed to the edit session as given.
        /// </summary>
        public static IPaymentItem AddExternalPaymentItem(
            this IOperationService operationService,
            decimal paymentSum,
            bool isProcessed,
            object additionalData,
            IPaymentType paymentType,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // isProcessed sits between the sum and additionalData in the call, matching the
            // parameter order of this helper.
            var paymentItem = editSession.AddExternalPaymentItem(paymentSum, isProcessed, additionalData, paymentType,
                order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(paymentItem);
        }

        /// <summary>
        /// Null min or max bounds are passed through as null.
        /// </summary>
        public static void ChangePaymentItemSum(
            this IOperationService operationService,
            decimal paymentSum,
            decimal? minPaymentSum,
            decimal? maxPaymentSum,
            IPaymentItem paymentItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // For example, a sum of 100 with bounds null and 150 sends 100, null and 150
            // unchanged. The payment item goes first and the order second, both as stubs.
            editSession.ChangePaymentItemSum(paymentSum, minPaymentSum, maxPaymentSum, paymentItem.ToEntityStub(),
                order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Preliminary counterpart of ChangePaymentItemSum. It takes no minimum or maximum bounds,
        /// only the new sum.
        /// </summary>
        public static void ChangePreliminaryPaymentItemSum(
            this IOperationService operationService,
            decimal paymentSum,
            IPaymentItem paymentItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangePreliminaryPaymentItemSum(paymentSum, paymentItem.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Deletes a payment item, with the payment item first and the order second, both as stubs.
        /// Preliminary and external payment items have their own delete helpers below.
        /// </summary>
        public static void DeletePaymentItem(
            this IOperationService operationService,
            IPaymentItem paymentItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeletePaymentItem(paymentItem.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same shape as DeletePaymentItem, but it calls the preliminary variant on the edit
        /// session.
        /// </summary>
        public static void DeletePreliminaryPaymentItem(
            this IOperationService operationService,
            IPaymentItem paymentItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeletePreliminaryPaymentItem(paymentItem.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same shape again, but it calls the external variant on the edit session.
        /// </summary>
        public static void DeleteExternalPaymentItem(
            this IOperationService operationService,
            IPaymentItem paymentItem,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.DeleteExternalPaymentItem(paymentItem.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The caller supplies the id and the city.
        /// </summary>
        public static IStreet CreateStreet(
            this IOperationService operationService,
            Guid id,
            string name,
            ICity city,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The city is passed as is, and the new street is resolved from the submit result,
            // like other created entities.
            var newStreetStub = editSession.CreateStreet(id, name, city);
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newStreetStub);
        }

        /// <summary>
        /// Takes only a name. No id or city is given to the edit session.
        /// </summary>
        public static IStreet CreateStreet(
            this IOperationService operationService,
            string name,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Only the name reaches the edit session. The street that is returned still comes from
            // the submit result.
            var streetStub = editSession.CreateStreet(name);
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(streetStub);
        }

        /// <summary>
        /// Renames a street. The street goes in as a stub, and the submit result is dropped.
        /// </summary>
        public static void ChangeStreetName(
            this IOperationService operationService,
            string name,
            IStreet street,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeStreetName(name, street.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// A single helper serves both operations. delete set to true deletes the street, and false
        /// restores it.
        /// </summary>
        public static void DeleteOrRestoreStreet(
            this IOperationService operationService,
            bool delete,
            IStreet street,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The flag is forwarded unchanged. This helper does not read the street's current
            // state before sending it.
            editSession.DeleteOrRestoreStreet(delete, street.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Links a user to a client as counteragent. The client goes in as a stub and the user as
        /// is, client first.
        /// </summary>
        public static void ChangeClientLinkedCounteragent(
            this IOperationService operationService,
            IClient client,
            IUser linkedCounteragent,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientLinkedCounteragent(client.ToEntityStub(), linkedCounteragent);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets a client's name. This and the following client helpers each change one field per
        /// submission, so changing name and surname this way takes two submits.
        /// </summary>
        public static void ChangeClientName(
            this IOperationService operationService,
            string name,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientName(name, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same pattern as ChangeClientName, for the surname. The text is forwarded unchecked.
        /// </summary>
        public static void ChangeClientSurname(
            this IOperationService operationService,
            string surname,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientSurname(surname, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same pattern for the nick. The string is passed as given, including null or empty.
        /// </summary>
        public static void ChangeClientNick(
            this IOperationService operationService,
            string nick,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientNick(nick, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the client's card number as plain text. This helper does no format check.
        /// </summary>
        public static void ChangeClientCardNumber(
            this IOperationService operationService,
            string cardNumber,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientCardNumber(cardNumber, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the client's comment in its own submission. The text is not checked here.
        /// </summary>
        public static void ChangeClientComment(
            this IOperationService operationService,
            string comment,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientComment(comment, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sends the phone list as given. This helper does not filter or validate the list before
        /// passing it.
        /// </summary>
        public static void ChangeClientPhones(
            this IOperationService operationService,
            List<PhoneDto> phones,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientPhones(phones, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same as ChangeClientPhones, but for the email list.
        /// </summary>
        public static void ChangeClientEmails(
            this IOperationService operationService,
            List<EmailDto> emails,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientEmails(emails, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// A null mainAddressIndex is passed through as null together with the address list.
        /// </summary>
        public static void ChangeClientAddresses(
            this IOperationService operationService,
            List<AddressDto> addresses,
            int? mainAddressIndex,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // For example, three addresses with mainAddressIndex 1 send the list and 1. The index
            // is not checked against the list length here.
            editSession.ChangeClientAddresses(addresses, mainAddressIndex, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets only the main address index. Unlike in ChangeClientAddresses it is a non-nullable
        /// int, and no address list is sent, so it is not compared with the client's addresses
        /// here.
        /// </summary>
        public static void ChangeClientMainAddressIndex(
            this IOperationService operationService,
            int mainAddressIndex,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientMainAddressIndex(mainAddressIndex, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The flag and the reason are sent together. For example, false with a null reason passes
        /// both unchanged, because this helper does not tie one to the other.
        /// </summary>
        public static void ChangeClientBlacklistInfo(
            this IOperationService operationService,
            bool isInBlacklist,
            string reason,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientBlacklistInfo(isInBlacklist, reason, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets a Guid id on the client. The value is forwarded as is, with the client as a stub.
        /// </summary>
        public static void ChangeClientBraratroNetId(
            this IOperationService operationService,
            Guid braratroNetId,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientBraratroNetId(braratroNetId, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same shape as ChangeClientBraratroNetId, for the other id.
        /// </summary>
        public static void ChangeClientBraratroBizId(
            this IOperationService operationService,
            Guid braratroBizId,
            IClient client,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeClientBraratroBizId(braratroBizId, client.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets a boolean problem flag on a delivery. The problem text has its own helper,
        /// ChangeDeliveryProblemComment, and each is a separate submission.
        /// </summary>
        public static void ChangeDeliveryProblemStatus(
            this IOperationService operationService,
            bool hasProblem,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryProblemStatus(hasProblem, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the problem text only. The flag set by ChangeDeliveryProblemStatus is not touched
        /// by this call.
        /// </summary>
        public static void ChangeDeliveryProblemComment(
            this IOperationService operationService,
            string comment,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryProblemComment(comment, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The phone string is passed as given, without a format check in this helper.
        /// </summary>
        public static void ChangeDeliveryPhone(
            this IOperationService operationService,
            string phone,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryPhone(phone, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The email string is passed as given, without a format check in this helper.
        /// </summary>
        public static void ChangeDeliveryEmail(
            this IOperationService operationService,
            string email,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryEmail(email, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the general delivery comment, which is a separate edit-session call from the
        /// problem comment.
        /// </summary>
        public static void ChangeDeliveryComment(
            this IOperationService operationService,
            string comment,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryComment(comment, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes a non-nullable DateTime, unlike the predicted, confirm and actual time helpers, so
        /// this time cannot be cleared through this helper.
        /// </summary>
        public static void ChangeDeliveryExpectedDeliverTime(
            this IOperationService operationService,
            DateTime expectedDeliverTime,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryExpectedDeliverTime(expectedDeliverTime, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Null times and durations in these delivery helpers are passed through unchanged.
        /// </summary>
        public static void ChangeDeliveryOrderPredictedCookingCompleteTime(
            this IOperationService operationService,
            DateTime? predictedCookingCompleteTime,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Only the time and the delivery stub are sent. The submit result is dropped.
            editSession.ChangeDeliveryOrderPredictedCookingCompleteTime(predictedCookingCompleteTime,
                delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the predicted delivery time as a DateTime? in its own submission, with the delivery
        /// as a stub.
        /// </summary>
        public static void ChangeDeliveryPredictedDeliveryTime(
            this IOperationService operationService,
            DateTime? predictedDeliveryTime,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryPredictedDeliveryTime(predictedDeliveryTime, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The AddressDto is passed as is, while the delivery goes in as a stub.
        /// </summary>
        public static void ChangeDeliveryAddress(
            this IOperationService operationService,
            AddressDto address,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryAddress(address, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The courier is the last argument in the edit-session call, after the manual-selection
        /// flag and the delivery stub, although it comes before credentials in this helper's
        /// parameters.
        /// </summary>
        public static void ChangeDeliveryCourier(
            this IOperationService operationService,
            bool isCourierSelectedManually,
            IDelivery delivery,
            IUser courier,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryCourier(isCourierSelectedManually, delivery.ToEntityStub(), courier);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Confirms a delivery without a time argument. ChangeDeliveryConfirmTime sets the time
        /// separately, so setting both this way takes two submissions.
        /// </summary>
        public static void SetDeliveryConfirmed(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryConfirmed(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The confirm time is nullable and is forwarded as given, with the delivery as a stub.
        /// </summary>
        public static void ChangeDeliveryConfirmTime(
            this IOperationService operationService,
            DateTime? confirmTime,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryConfirmTime(confirmTime, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes only the delivery. It is the counterpart call to SetDeliveryConfirmed, with the
        /// same shape.
        /// </summary>
        public static void SetDeliveryUnconfirmed(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryUnconfirmed(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes only the delivery and sends one stub. The submit result is dropped.
        /// </summary>
        public static void SetDeliveryUndelivered(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryUndelivered(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same shape as SetDeliveryUndelivered. No time is given here;
        /// ChangeDeliveryActualDeliverTime sets it separately.
        /// </summary>
        public static void SetDeliveryDelivered(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryDelivered(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The actual delivery time is nullable and is forwarded unchanged, in its own submission.
        /// </summary>
        public static void ChangeDeliveryActualDeliverTime(
            this IOperationService operationService,
            DateTime? actualDeliverTime,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryActualDeliverTime(actualDeliverTime, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The duration is a nullable TimeSpan, passed on as given. It is not checked against zero
        /// or negative values here.
        /// </summary>
        public static void ChangeDeliveryDuration(
            this IOperationService operationService,
            TimeSpan? duration,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryDuration(duration, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The operator is an IUser passed as is, after the delivery stub in the edit-session call.
        /// </summary>
        public static void ChangeDeliveryOperator(
            this IOperationService operationService,
            IDelivery delivery,
            IUser deliveryOperator,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryOperator(delivery.ToEntityStub(), deliveryOperator);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Forwards the boolean flag with the delivery stub. The persons count is set by a separate
        /// helper.
        /// </summary>
        public static void ChangeDeliverySplitBetweenPersons(
            this IOperationService operationService,
            bool splitBetweenPersons,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliverySplitBetweenPersons(splitBetweenPersons, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes only the delivery. No user or id of the customer is passed in this call.
        /// </summary>
        public static void SetDeliveryCustomerAuthorizedInBraratroNet(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryCustomerAuthorizedInBraratroNet(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Same shape as SetDeliveryCustomerAuthorizedInBraratroNet, calling the other edit-session
        /// method.
        /// </summary>
        public static void SetDeliveryCustomerAuthorizedInBraratroBiz(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.SetDeliveryCustomerAuthorizedInBraratroBiz(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The count is an int forwarded without a range check, so zero or negative values reach
        /// the edit session as given.
        /// </summary>
        public static void ChangeDeliveryPersonsCount(
            this IOperationService operationService,
            int personsCount,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryPersonsCount(personsCount, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The marketing source is passed as is, after the delivery stub.
        /// </summary>
        public static void ChangeDeliveryMarketingSource(
            this IOperationService operationService,
            IDelivery delivery,
            IMarketingSource marketingSource,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeDeliveryMarketingSource(delivery.ToEntityStub(), marketingSource);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Latitude and longitude are nullable and are passed on independently.
        /// </summary>
        public static void ChangeDeliveryLocation(
            this IOperationService operationService,
            double? latitude,
            double? longitude,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // For example, 55.75 and null send 55.75 and null. This helper does not require both
            // values or neither.
            editSession.ChangeDeliveryLocation(latitude, longitude, delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Multi-table form of CreateReserve. The list is passed to the edit session as is.
        /// </summary>
        public static IReserve CreateReserve(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IClient client,
            List<ITable> tables,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // The caller's list goes straight to the edit session, unlike the single-table
            // overload, which builds a new one-element list.
            var newReserveStub = editSession.CreateReserve(estimatedStartTime, client.ToEntityStub(), tables);
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newReserveStub);
        }

        /// <summary>
        /// Multi-table form of CreateBanquet.
        /// </summary>
        public static IReserve CreateBanquet(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IClient client,
            List<ITable> tables,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // As in the multi-table CreateReserve, the list is forwarded unchanged and the banquet
            // is resolved from the submit result.
            var newReserveStub = editSession.CreateBanquet(estimatedStartTime, client.ToEntityStub(), tables);
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newReserveStub);
        }

        /// <summary>
        /// Creates a banquet tied to an existing order instead of to tables.
        /// </summary>
        public static IReserve CreateBanquet(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IClient client,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // This overload hands the edit session an order stub where the other CreateBanquet
            // overloads hand a table list.
            var newReserveStub = editSession.CreateBanquet(estimatedStartTime, client.ToEntityStub(), order.ToEntityStub());
            var submitResult = operationService.SubmitChanges(credentials, editSession);
            return submitResult.Get(newReserveStub);
        }

        /// <summary>
        /// Sets the reserve comment as given, with the reserve as a stub. The submit result is
        /// dropped.
        /// </summary>
        public static void ChangeReserveComment(
            this IOperationService operationService,
            string comment,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveComment(comment, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The duration is a non-nullable TimeSpan, forwarded without a check for zero or negative
        /// values here.
        /// </summary>
        public static void ChangeReserveDuration(
            this IOperationService operationService,
            TimeSpan duration,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveDuration(duration, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Moves the reserve's estimated start time. The DateTime is forwarded unchanged.
        /// </summary>
        public static void ChangeReserveEstimatedStartTime(
            this IOperationService operationService,
            DateTime estimatedStartTime,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveEstimatedStartTime(estimatedStartTime, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The guest count is an int passed as given, with no range check in this helper.
        /// </summary>
        public static void ChangeReserveGuestsCount(
            this IOperationService operationService,
            int guestsCount,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveGuestsCount(guestsCount, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The caller's list is forwarded unchanged. ChangeReserveTable near the top is the
        /// single-table shortcut to the same edit-session call.
        /// </summary>
        public static void ChangeReserveTables(
            this IOperationService operationService,
            List<ITable> tables,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveTables(tables, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Forwards the reminder flag with the reserve stub in one submission.
        /// </summary>
        public static void ChangeReserveReminder(
            this IOperationService operationService,
            bool shouldRemind,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeReserveReminder(shouldRemind, reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Binds a reserve to an order, both as stubs, with the reserve first.
        /// </summary>
        public static void BindReserveToOrder(
            this IOperationService operationService,
            IReserve reserve,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.BindReserveToOrder(reserve.ToEntityStub(), order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes only the reserve, and no other argument reaches the edit session.
        /// </summary>
        public static void ReopenReserve(
            this IOperationService operationService,
            IReserve reserve,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ReopenReserve(reserve.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The waiter is passed as is, and the reserve goes in as a stub, reserve first.
        /// </summary>
        public static void StartBanquet(
            this IOperationService operationService,
            IReserve reserve,
            IUser waiter,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.StartBanquet(reserve.ToEntityStub(), waiter);
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Sets the order's origin name as given, with no check on empty or null text here.
        /// </summary>
        public static void ChangeOrderOriginName(
            this IOperationService operationService,
            string originName,
            IOrder order,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ChangeOrderOriginName(originName, order.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// The product is moved to a guest of the destination order. Both the guest and the order
        /// are given as stubs.
        /// </summary>
        public static void MoveOrderItemProductToAnotherOrder(
            this IOperationService operationService,
            IOrderItemProduct product,
            IOrderItemGuest destinationGuest,
            IOrder destinationOrder,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            // Unlike MoveOrderItemProduct, which sends only the product line and the guest, this
            // call also sends the destination order.
            editSession.MoveOrderItemProductToAnotherOrder(product.ToEntityStub(),
                destinationGuest.ToEntityStub(), destinationOrder.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }

        /// <summary>
        /// Takes only the delivery. A single stub is sent and the submit result is dropped.
        /// </summary>
        public static void ResetIsPrintedDeliveryBillActual(
            this IOperationService operationService,
            IDelivery delivery,
            ICredentials credentials)
        {
            var editSession = operationService.CreateEditSession();
            editSession.ResetIsPrintedDeliveryBillActual(delivery.ToEntityStub());
            operationService.SubmitChanges(credentials, editSession);
        }
    }
}
