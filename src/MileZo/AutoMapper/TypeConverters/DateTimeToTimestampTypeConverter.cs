/*
 * AutoMapper converter from DateTime to long that delegates to the GetEpochSeconds extension and
 * ignores the destination and context.
 */
using System;
using AutoMapper;

namespace MileZo.AutoMapper.TypeConverters
{
    public class DateTimeToTimestampTypeConverter : ITypeConverter<DateTime, long>
    {
        public long Convert(DateTime source, long destination, ResolutionContext context)
        {
            return source.GetEpochSeconds();
        }
    }
}
