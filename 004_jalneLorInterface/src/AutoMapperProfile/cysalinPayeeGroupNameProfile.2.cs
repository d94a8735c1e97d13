using AutoMapper;
using jalneLor.Domain;
using jalneLor.Domain.DTOs;

namespace jalneLor.Interface.AutoMapperProfile
{

    /// <summary>
    /// AutoMapper profile that registers mappings both ways between cysalinPayeeGroupNameX and its
    /// DTO.
    /// </summary>
    public class cysalinPayeeGroupNameProfile : Profile
    {
        protected override void Configure()
        {
            // Both directions are needed; AutoMapper maps only the pairs registered here.
            Mapper.CreateMap<cysalinPayeeGroupNameX, cysalinPayeeGroupNameDTO>();
            Mapper.CreateMap<cysalinPayeeGroupNameDTO, cysalinPayeeGroupNameX>();


        }
    }
}
