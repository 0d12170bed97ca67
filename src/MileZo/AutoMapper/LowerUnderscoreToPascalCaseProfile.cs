/*
 * Base profile for maps whose source members use lower_underscore names, so a source user_name
 * matches a destination UserName.
 */
using AutoMapper;

namespace MileZo.AutoMapper
{
    public abstract class LowerUnderscoreToPascalCaseProfile : Profile
    {
        protected LowerUnderscoreToPascalCaseProfile()
        {
            SourceMemberNamingConvention = new LowerUnderscoreNamingConvention();
            DestinationMemberNamingConvention = new PascalCaseNamingConvention();
        }
    }
}
