/*
 * Base profile for the reverse direction, where a source UserName matches a destination user_name
 * under the lower_underscore convention.
 */
using AutoMapper;

namespace MileZo.AutoMapper
{
    public abstract class PascalCaseToLowerUnderscoreProfile : Profile
    {
        protected PascalCaseToLowerUnderscoreProfile()
        {
            SourceMemberNamingConvention = new PascalCaseNamingConvention();
            DestinationMemberNamingConvention = new LowerUnderscoreNamingConvention();
        }
    }
}
