/*
 * Application service for baby records that are visible only through the current user's link rows
 * in the baby-users repository. GetAsync and GetPageAsync both read those links to decide what the
 * user may see: the single read checks for a matching link after loading the record, and the page
 * query joins links to babies. InsertAsync hands construction to BabysManager with the current
 * user's id, then persists the entity through the babies repository.
 */
using Volo.Abp;
using Volo.Abp.Application.Services;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using QuaviNia.XTime.Family.Baby.App.Dtos;
using QuaviNia.XTime.Family.Baby.Dtos.App;
using QuaviNia.XTime.Family.Baby.Manager;
using QuaviNia.XTime.Site.Exceptions;

namespace QuaviNia.XTime.Family.Baby
{
    public class BabysAppService : FamilyAppService, IBabysAppService
    {
        private readonly IBabysRepository _babysRepository;
        private readonly IBabyUsersRepository _babyUsersRepository;
        private readonly BabysManager _babysManager;


        /// <summary>
        /// The babies repository holds the records, the baby-users repository holds the per-user
        /// links that gate reads, and the manager builds new entities for InsertAsync.
        /// </summary>
        public BabysAppService(IBabysRepository babysRepository, IBabyUsersRepository babyUsersRepository,
            BabysManager babysManager)
        {
            _babysRepository = babysRepository;
            _babyUsersRepository = babyUsersRepository;
            _babysManager = babysManager;
        }


        /// <summary>
        /// Returns the mapped baby plus one Users entry per link row, carrying that link's type and
        /// user id.
        /// </summary>
        public virtual async Task<BabysDto> GetAsync(Guid id)
        {
            var model = (await _babysRepository.GetListAsync(x => x.Id == id)
                .ConfigureAwait(false)).FirstOrDefault();
            if (model == null)
            {
                throw new DataNotExistsErrorException(nameof(id));
            }

            var dto = ObjectMapper.Map<Babys, BabysDto>(model);

            var babyUsers = await _babyUsersRepository.GetListAsync(x => x.BabyId == id)
                .ConfigureAwait(false);
            // If no link row belongs to the current user, this throws the same not-exists error as
            // a missing record, so a baby owned by someone else looks absent to the caller.
            if (!babyUsers.Any(x => x.UserId == CurrentUser.Id))
            {
                throw new DataNotExistsErrorException(nameof(id));
            }

            if (babyUsers != null && babyUsers.Any())
            {
                babyUsers.ForEach(x =>
                {
                    dto.Users.Add(new BabysDtoUsers
                    {
                        Type = x.Type,
                        UserId = x.UserId
                    });
                });
            }

            return dto;
        }

        /// <summary>
        /// Builds one paged query over the join of link rows to babies, restricted to links owned
        /// by the current user.
        /// </summary>
        public virtual async Task<PagedResultDto<BabysPageDto>> GetPageAsync(BabysPageRequestDto input)
        {
            var pagedAndSortedResultRequestDto = new PagedAndSortedResultRequestDto()
            {
                MaxResultCount = input.PageSize,
                SkipCount = input.GetSkipCount()
            };

            var babyQueryable = await _babysRepository.GetQueryableAsync()
                .ConfigureAwait(false);

            var babyUsersQueryable = await _babyUsersRepository.GetQueryableAsync()
                .ConfigureAwait(false);

            var queryable = babyUsersQueryable
                .Join(babyQueryable, babyUsers => babyUsers.BabyId, babys => babys.Id,
                    (babyUsers, babys) => new { babyUsers, babys })
                .Where(x => x.babyUsers.UserId == CurrentUser.Id)
                .WhereIf(input.CountyId > 0,
                    x => x.babys.CountyId == input.CountyId)
                .WhereIf(input.CityId > 0,
                    x => x.babys.CityId == input.CityId)
                .WhereIf(input.ProvinceId > 0,
                    x => x.babys.ProvinceId == input.ProvinceId)
                .WhereIf(input.BabyUsersType != null,
                    x => x.babyUsers.Type == input.BabyUsersType)
                .WhereIf(input.BabysCount > 0,
                    x => x.babys.BabysCount == input.BabysCount)
                .WhereIf(input.IsBirth != null,
                    x => x.babys.IsBirth == input.IsBirth)
                .WhereIf(input.BirthType != null,
                    x => x.babys.BirthType == input.BirthType)
                .WhereIf(input.Sex != null,
                    x => x.babys.Sex == input.Sex)
                .WhereIf(!string.IsNullOrEmpty(input.Keyword),
                    x => x.babys.Name.Contains(input.Keyword));

            // Counting before PageBy makes total cover every match, not just one page. For
            // example, 23 matches with PageSize 10 give a total of 23 and at most 10 items.
            var total = queryable.Count();
            // No sorting is added here, so the order of items within a page is whatever the query
            // yields.
            var models = queryable
                .PageBy(pagedAndSortedResultRequestDto)
                .ToList();

            // Only the baby half of each joined row is mapped; the link's type is not carried into
            // the page dto.
            var dtos = models
                .Select(x => ObjectMapper.Map<Babys, BabysPageDto>(x.babys))
                .ToList();
            return new PagedResultDto<BabysPageDto>(total, dtos);
        }

        /// <summary>
        /// The manager builds the entity from the input and the current user's id, and the entity
        /// the repository returns from insert is what gets mapped into the response.
        /// </summary>
        public virtual async Task<BabysCreateResponseDto> InsertAsync(BabysCreateDto input)
        {
            var model = await _babysManager.CreateAsync(
                CurrentUser.Id,
                input.Name,
                input.Sex,
                input.Avator,
                input.Birthday,
                input.ParentName,
                input.ParentMobile,
                input.FatherHeight,
                input.MotherHeight,
                input.BabyBirthWeight,
                input.BirthWeeks,
                input.BirthDays,
                input.BirthType,
                input.MotherHeight,
                input.BabysCount,
                input.ExpectedDate,
                input.IsBirth,
                input.CarePerson,
                input.ProvinceId,
                input.CityId,
                input.CountyId,
                input.Address,
                input.Sort
                ).ConfigureAwait(false);

            model= await _babysRepository.InsertAsync(model).ConfigureAwait(false);

            return ObjectMapper.Map<Babys, BabysCreateResponseDto>(model);
        }

    }

}
