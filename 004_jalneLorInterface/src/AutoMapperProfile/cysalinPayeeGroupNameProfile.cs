/*
 * Registers two-way AutoMapper maps between the payee group type and its DTO, so either can be
 * converted into the other.
 */
using AutoMapper;
using jalneLor.Domain.DTOs;
using jalneLor.Domain;

namespace jalneLor.Interface.AutoMapperProfile
{
    public class cysalinPayeeGroupNameProfile : Profile
    {
        public cysalinPayeeGroupNameProfile()
        {
            CreateMap<cysalinPayeeGroupNameX, cysalinPayeeGroupNameDTO>();
            CreateMap<cysalinPayeeGroupNameDTO, cysalinPayeeGroupNameX>();
        }
    }
}
