/*
 * Maps a page between element types. The same Paging instance is assigned to both pages. Records
 * go through the context mapper as a List<TDestination>, which requires a TSource to TDestination
 * map. When no destination is supplied, a new page is created.
 */
using System.Collections.Generic;
using MileZo.ComponentModels;
using AutoMapper;

namespace MileZo.AutoMapper.TypeConverters
{
    public class PageTypeConverter<TSource, TDestination>
        : ITypeConverter<Page<TSource>, Page<TDestination>>
    {
        public Page<TDestination> Convert(Page<TSource> source, Page<TDestination>? destination, ResolutionContext context)
        {
            if (destination == null)
            {
                destination = new Page<TDestination>();
            }

            destination.Paging = source.Paging;
            
            destination.Records = context.Mapper.Map<List<TDestination>>(source.Records);

            return destination;
        }
    }
}
