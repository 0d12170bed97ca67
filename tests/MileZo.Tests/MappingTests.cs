/*
 * Checks the mapper configuration against two order shapes. It covers Unix seconds to DateTime and
 * back, mapping a Page, and matching snake_case members with PascalCase ones in both directions.
 * Each nested profile declares one direction and inherits the name matching from its base profile.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using MileZo.AutoMapper;
using MileZo.ComponentModels;
using Xunit;

namespace MileZo.Tests
{
    public class MappingTests
    {
        private readonly IMapper _mapper = new MapperConfiguration(cfg =>
        {
            cfg.AddProfile<MileZoProfile>();
            cfg.AddProfile<SnakeToPascalProfile>();
            cfg.AddProfile<PascalToSnakeProfile>();
        }).CreateMapper();

        /// <summary>
        /// The UTC instant 1,000,000,000 seconds after the Unix epoch, the reference for the
        /// conversions.
        /// </summary>
        private static readonly DateTime Instant = new DateTime(2001, 9, 9, 1, 46, 40, DateTimeKind.Utc);

        [Fact]
        public void MapsUnixTimestampToDateTimeAndBack()
        {
            var dateTime = _mapper.Map<DateTime>(1000000000L);

            // The result is expected in Local kind, so it is compared after ToUniversalTime and
            // the test holds in any time zone.
            Assert.Equal(DateTimeKind.Local, dateTime.Kind);
            Assert.Equal(Instant, dateTime.ToUniversalTime());
            Assert.Equal(1000000000L, _mapper.Map<long>(dateTime));
            // Local and Utc inputs for the same instant must give the same seconds.
            Assert.Equal(1000000000L, _mapper.Map<long>(Instant));
        }

        [Fact]
        public void MapsPageKeepingPagingAndMappingEachRecord()
        {
            var source = new Page<SnakeOrder>
            {
                Paging = new Paging { PageIndex = 2, PageSize = 1, Total = 3 },
                Records = new List<SnakeOrder>
                {
                    new SnakeOrder { order_id = 1, created_at = 1000000000L },
                    new SnakeOrder { order_id = 2, created_at = 1000000060L }
                }
            };

            var page = _mapper.Map<Page<Order>>(source);

            // Paging is expected as the same reference, not a copy, while records are mapped one
            // by one.
            Assert.Same(source.Paging, page.Paging);
            Assert.Equal(new[] { 1, 2 }, page.Records!.ConvertAll(o => o.OrderId));
            // 1000000060 is 60 seconds after Instant, hence AddMinutes(1).
            Assert.Equal(Instant.AddMinutes(1), page.Records[1].CreatedAt.ToUniversalTime());
        }

        [Fact]
        public void MapsLowerUnderscoreMembersToPascalCaseAndBack()
        {
            var order = _mapper.Map<Order>(new SnakeOrder { order_id = 7, total_price = 1.5m });

            Assert.Equal(7, order.OrderId);
            Assert.Equal(1.5m, order.TotalPrice);

            var snake = _mapper.Map<SnakeOrder>(new Order { OrderId = 8, TotalPrice = 2.5m });

            Assert.Equal(8, snake.order_id);
            Assert.Equal(2.5m, snake.total_price);
        }

        private class SnakeToPascalProfile : LowerUnderscoreToPascalCaseProfile
        {
            public SnakeToPascalProfile()
            {
                CreateMap<SnakeOrder, Order>();
            }
        }

        private class PascalToSnakeProfile : PascalCaseToLowerUnderscoreProfile
        {
            public PascalToSnakeProfile()
            {
                CreateMap<Order, SnakeOrder>();
            }
        }
    }
}
