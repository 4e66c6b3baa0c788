using MediatR;
using GALREVAN.Framework.Entities.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Request to save one order address. The mediator pipeline answers it with an OrderAddressDto.
    /// </summary>
    public class OrderAddressSaveCommand : BaseOrderCommand, IRequest<OrderAddressDto>
    {
        /// <summary>
        /// OrderId and OrderAddressId have no IgnoreDataMember here, unlike in OrderAddressDto, so
        /// they stay in the serialized request.
        /// </summary>
        public virtual Guid OrderId { get; set; }

        public virtual Guid OrderAddressId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Tên người nhận hàng
        /// </summary>
        [StringLength(50)]
        public string FirstName { get; set; }
        /// <summary>
        /// Họ người nhận hàng
        /// </summary>
        [StringLength(50)]
        public string LastName { get; set; }

        /// <summary>
        /// Địa chỉ người nhận
        /// </summary>
        [StringLength(200)]
        public string Line1 { get; set; }

        /// <summary>
        /// Address of the receiver
        /// </summary>
        [StringLength(200)]
        public string Line2 { get; set; }

        /// <summary>
        /// Day phone number of the recipient
        /// </summary>
        [StringLength(30)]
        public string DaytimePhoneNumber { get; set; }

        /// <summary>
        /// EnveningPhoneNumber of the receiver
        /// </summary>
        [StringLength(30)]
        public string EveningPhoneNumber { get; set; }

        /// <summary>
        /// Email of the receiver
        /// </summary>
        [StringLength(100)]
        public string Email { get; set; }

        /// <summary>
        /// Công ty/tổ chức
        /// </summary>
        [StringLength(100)]
        public string Organization { get; set; }

        /// <summary>
        /// Country Id
        /// </summary>
        public Guid? CountryId { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        [StringLength(5)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Country Name
        /// </summary>
        [StringLength(100)]
        public string CountryName { get; set; }

        /// <summary>
        /// State Id
        /// </summary>
        public Guid? StateId { get; set; }

        /// <summary>
        /// Code of the province, division
        /// </summary>
        [StringLength(50)]
        public string Province { get; set; }

        /// <summary>
        /// Name of the province, division
        /// </summary>
        [StringLength(50)]
        public string ProvinceName { get; set; }

        /// <summary>
        /// Code of the districts
        /// </summary>
        [StringLength(50)]
        public string District { get; set; }

        /// <summary>
        /// Name of the District
        /// </summary>
        [StringLength(100)]
        public string DistrictName { get; set; }

        /// <summary>
        /// The ward code
        /// </summary>
        [StringLength(50)]
        public string Ward { get; set; }

        /// <summary>
        /// Commune / ward school name
        /// </summary>
        [StringLength(100)]
        public string WardName { get; set; }

        /// <summary>
        /// Số nhà, ngõ, đường
        /// </summary>
        [StringLength(200)]
        public string Street { get; set; }

        /// <summary>
        /// The tax number is limited to 50 characters, the same as in OrderAddressDto. This request
        /// has no FaxNumber field.
        /// </summary>
        [StringLength(50)]
        public string TaxNo { get; set; }

        /// <summary>
        /// MetaContentType describes the kind of content in MetadataContentObjs.
        /// </summary>
        public string MetaContentType { get; set; }

        public List<MetadataValue> MetadataContentObjs { get; set; }
    }
}
