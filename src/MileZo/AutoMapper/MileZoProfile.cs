/*
 * Registers shared maps: long to DateTime and back through the timestamp converters, and any
 * Page<> to Page<>. The page map closes the converter per element type, so Page<A> to Page<B> uses
 * PageTypeConverter<A, B>.
 */
using MileZo.AutoMapper.TypeConverters;
using MileZo.ComponentModels;
using AutoMapper;

namespace MileZo.AutoMapper
{
    public class MileZoProfile : Profile
    {
        public MileZoProfile()
        {
            CreateMap<long, System.DateTime>().ConvertUsing(new TimestampToDateTimeTypeConverter());

            CreateMap<System.DateTime, long>().ConvertUsing(new DateTimeToTimestampTypeConverter());
            
            CreateMap(typeof(Page<>),typeof(Page<>)).ConvertUsing(typeof(PageTypeConverter<,>));
        }
    }
}
