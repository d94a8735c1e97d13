using AutoMapper;
using jalneLor.Domain.DTOs;
using jalneLor.Domain;

namespace jalneLor.Interface.AutoMapperProfile
{
    public class cysalinPayeeGroupNameProfile : Profile
    {
        protected override void Configure()
        {
            Mapper.CreateMap<cysalinPayeeGroupNameX, cysalinPayeeGroupNameDTO>();
            // The reverse map lets transfer objects be turned back into stored entities; both
            // directions are registered when AutoMapper runs Configure.
            Mapper.CreateMap<cysalinPayeeGroupNameDTO, cysalinPayeeGroupNameX>();
        }
    }
}
