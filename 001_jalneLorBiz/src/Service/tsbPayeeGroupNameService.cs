/*
 * Each call maps between the DTOs and the entity with AutoMapper's static Mapper, which must
 * already be initialized. It then works through a fresh repository built from the stored
 * connection string and provider name, disposed when the call ends. Searching filters in SQL but
 * pages in memory. Inserts take each new number from getSystemNo. Edits match rows by the old
 * number, bound as an extra parameter.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using jalneLor.Domain;
using jalneLor.Domain.DTOs;
using jalneLor.Interface.Service;
using jalneLor.Repository;

namespace jalneLor.Biz.Service
{
    public class tsbPayeeGroupNameService : ItsbPayeeGroupNameService
    {
        private readonly string _connectionString;
        private readonly string _providerName;

        public tsbPayeeGroupNameService(string pConnectionString, string pProviderName)
        {
            _connectionString = pConnectionString;
            _providerName = pProviderName;
        }

        public IEnumerable<cysalinPayeeGroupNameDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pItemsCount)
        {
            var search = new cysalinPayeeGroupNameX();
            string where = null, name;
            // A missing or empty search name leaves where null. Otherwise the name is wrapped in %
            // so LIKE matches it anywhere: "ab" binds as "%ab%". A % or _ typed by the user also
            // acts as a wildcard.
            if (pSearchValue != null && pSearchValue.TryGetValue("tsbPayeeGroupName", out name) && name != "")
            {
                search.cysalinPayeeGroupName = "%" + name + "%";
                where = "AND A.cysalinPayeeGroupName LIKE @cysalinPayeeGroupName";
            }
            using (var repository = NewRepository())
            {
                var datas = repository.SelectAny(search, null, where, pORDER);
                // pItemsCount counts every matching row before paging. All rows are read and the
                // page is cut in memory: page index 2 with size 10 skips 20 rows and takes up to
                // 10.
                pItemsCount = datas.Count;
                return Mapper.Map<List<cysalinPayeeGroupNameDTO>>(datas.Skip(pPageIndex * pPageSize).Take(pPageSize));
            }
        }

        public IEnumerable<cysalinPayeeGroupNameDTO> SelectDataByKeys(string ptsbPayeeGroupNo)
        {
            using (var repository = NewRepository())
                return Mapper.Map<List<cysalinPayeeGroupNameDTO>>(repository.Select(new cysalinPayeeGroupNameX { cysalinPayeeGroupNo = ptsbPayeeGroupNo }));
        }

        public int NewData(List<cysalinPayeeGroupNameDTO> pDatas)
        {
            int count = 0;
            using (var repository = NewRepository())
            {
                foreach (var data in Mapper.Map<List<cysalinPayeeGroupNameX>>(pDatas))
                {
                    // Each row gets a new number just before its insert, replacing any number the
                    // DTO carried.
                    data.cysalinPayeeGroupNo = new jalneLorBase01().getSystemNo(_connectionString).ToString();
                    count += repository.Insert(data);
                }
            }
            return count;
        }

        public int EditData(List<cysalinPayeeGroupNameDTO> pDatas, string ptsbPayeeGroupNoOld)
        {
            int count = 0;
            // The old number travels as an extra parameter because each entity's own number
            // property holds the value being written.
            var keys = new Dictionary<string, object> { { "cysalinPayeeGroupNoOld", ptsbPayeeGroupNoOld } };
            using (var repository = NewRepository())
            {
                foreach (var data in Mapper.Map<List<cysalinPayeeGroupNameX>>(pDatas))
                    count += repository.Update(data, null, "AND A.cysalinPayeeGroupNo = @cysalinPayeeGroupNoOld", keys);
            }
            return count;
        }

        public int DeleteDataByKeys(string ptsbPayeeGroupNo)
        {
            // Only the number is set, so every other property binds as DBNull. With no WHERE
            // passed, the delete statement's own SQL decides the match.
            using (var repository = NewRepository())
                return repository.Delete(new cysalinPayeeGroupNameX { cysalinPayeeGroupNo = ptsbPayeeGroupNo });
        }

        private cysalinPayeeGroupNameRepository NewRepository()
        {
            return new cysalinPayeeGroupNameRepository(_connectionString, _providerName);
        }
    }
}
