/*
 * AutoMapper converter from long to DateTime that delegates to the FromEpochSeconds extension and
 * ignores the destination and context.
 */
using System;
using AutoMapper;

namespace MileZo.AutoMapper.TypeConverters
{
    public class TimestampToDateTimeTypeConverter : ITypeConverter<long, DateTime>
    {
        public DateTime Convert(long source, DateTime destination, ResolutionContext context)
        {
            return source.FromEpochSeconds();
        }
    }
}
