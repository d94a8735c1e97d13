/*
 * Tests for the payee group list, search, paging, select, edit and delete pages. Each test drives
 * the pages through a Browser that loads URLs, posts buttons with form fields, and reads back
 * rows, pager attributes, field values and raw HTML. The FirstGroup fixture is built once and
 * shared by every test in the class. Each test instance also gets its own Browser and random tag,
 * and searching by that tag picks out only the rows that test created.
 */
namespace jalneLor.Tests;

public class PayeeGroupTests : IClassFixture<PayeeGroupTests.FirstGroup>
{
    /// <summary>The first group stored on the fresh database that run.sh test starts.</summary>
    public class FirstGroup
    {
        public readonly string No;

        public FirstGroup()
        {
            var browser = new Browser();
            // A constructor cannot await, so the async calls block here instead.
            browser.New("首筆群組").GetAwaiter().GetResult();
            // Single() throws unless exactly one row matches, so the fixture fails if the name
            // already exists.
            No = browser.Search("首筆群組").GetAwaiter().GetResult().Single().No;
        }
    }

    readonly FirstGroup first;
    readonly Browser browser = new();
    /// <summary>
    /// The first 8 hex digits of a GUID, new for every test instance, keep each test's names apart
    /// from other rows.
    /// </summary>
    readonly string tag = Guid.NewGuid().ToString("N")[..8];

    public PayeeGroupTests(FirstGroup first) => this.first = first;

    [Fact]
    public void New_OnEmptyTable_TakesNumberOne() => Assert.Equal("1", first.No);

    [Fact]
    public async Task New_TakesLargestNumberPlusOne()
    {
        await browser.New("甲" + tag);
        await browser.New("乙" + tag);
        var rows = await browser.Search(tag);
        // The second insert must take the first one's number plus one; for example, if 甲 gets 7, 乙
        // must get 8.
        Assert.Equal(int.Parse(rows.Single(r => r.Name == "甲" + tag).No) + 1, int.Parse(rows.Single(r => r.Name == "乙" + tag).No));
    }

    [Fact]
    public async Task List_ShowsRowsWithNumberTooltipAndPagerAttributes()
    {
        await browser.New("列" + tag);
        await browser.Get("Default.aspx");
        Assert.NotEmpty(browser.Rows());
        // Every row's tooltip must equal its number.
        Assert.All(browser.Rows(), r => Assert.Equal(r.No, r.Title));
        Assert.Equal("0", browser.Pager("PageIndex"));
        Assert.Equal("10", browser.Pager("PageSize"));
        // ItemsCount counts all matching rows, so it is at least the number of rows shown on one
        // page.
        Assert.True(int.Parse(browser.Pager("ItemsCount")) >= browser.Rows().Count);
    }

    [Fact]
    public async Task Paging_ShowsTenRowsAPage_AndKeepsTheSearch()
    {
        for (int i = 0; i < 12; i++)
            await browser.New("頁" + tag + i);
        // Of the 12 matches, page 0 shows 10 and the pager still reports all 12.
        Assert.Equal(10, (await browser.Search("頁" + tag)).Count);
        Assert.Equal("12", browser.Pager("ItemsCount"));

        await browser.Get("Default.aspx?pageIndex=1");
        // The search term survives the plain GET to page 1, so that page shows only the 2
        // remaining matches.
        Assert.Equal("頁" + tag, browser.Value("qrytsbPayeeGroupName"));
        Assert.Equal("1", browser.Pager("PageIndex"));
        Assert.Equal(2, browser.Rows().Count);
    }

    [Fact]
    public async Task Search_FiltersByName_AndClearEmptiesTheBox()
    {
        await browser.New("搜" + tag);
        await browser.New("其他" + Guid.NewGuid().ToString("N"));
        Assert.Equal("搜" + tag, (await browser.Search("搜" + tag)).Single().Name);

        await browser.Post("btnSearchClear");
        Assert.Equal("", browser.Value("qrytsbPayeeGroupName"));
        Assert.True(browser.Rows().Count > 1);
    }

    [Fact]
    public async Task Select_MarksTheRowGivenBySelectedIndex()
    {
        await browser.New("選" + tag);
        await browser.New("選" + tag);
        await browser.Get("Default.aspx?selectedIndex=1");
        // The row at index 1 shows "V", while the row before it keeps its select link text.
        Assert.Equal(["選", "V"], browser.Rows().Take(2).Select(r => r.Select));

        // A multi-digit selectedIndex in the URL is replaced whole in each select link.
        await browser.Get("Default.aspx?selectedIndex=12");
        // The link for row 0 must read selectedIndex=0, not 02.
        Assert.Contains("?selectedIndex=0\"", browser.Html);

        // A search from page 12 sends the select links back to page 0, the whole number replaced.
        await browser.Get("Default.aspx?pageIndex=12");
        await browser.Post("btnSearch", ("qrytsbPayeeGroupName", "選" + tag));
        // The & is HTML-encoded inside the link attribute.
        Assert.Contains("?pageIndex=0&amp;selectedIndex=1\"", browser.Html);
    }

    [Fact]
    public async Task Edit_ChangesTheName_ThenTheNumber()
    {
        await browser.New("改" + tag);
        var no = (await browser.Search("改" + tag)).Single().No;

        await browser.Open("Edit", no);
        Assert.Equal("改" + tag, browser.Value("FormView1$cysalinPayeeGroupName"));
        await browser.Post("btnSave", ("FormView1$cysalinPayeeGroupName", "新" + tag));
        Assert.Contains("資料更新成功", browser.Html);
        Assert.Equal(no, (await browser.Search("新" + tag)).Single().No);

        // The number is the edited key, so 5 would become 1005 and the lookup by name must return
        // it.
        var newNo = (int.Parse(no) + 1000).ToString();
        await browser.Open("Edit", no);
        await browser.Post("btnSave", ("FormView1$cysalinPayeeGroupNo", newNo));
        Assert.Equal(newNo, (await browser.Search("新" + tag)).Single().No);
    }

    [Fact]
    public async Task Delete_ShowsOnlyTheDeleteButton_AndDeletes()
    {
        await browser.New("刪" + tag);
        var no = (await browser.Search("刪" + tag)).Single().No;

        // The plain Update view has neither button.
        await browser.Open("Update", no);
        Assert.DoesNotContain("btnDelete", browser.Html);
        Assert.DoesNotContain("btnSave", browser.Html);

        // Delete mode shows only the delete button, with the fields disabled.
        await browser.Open("Update&formStatus1=Delete", no);
        Assert.DoesNotContain("btnSave", browser.Html);
        Assert.Contains("disabled", browser.Html);
        await browser.Post("btnDelete");
        Assert.Contains("刪除成功", browser.Html);
        Assert.Empty(await browser.Search("刪" + tag));
    }

    [Fact]
    public async Task Edit_ToAnotherGroupsNumber_ShowsTheErrorAlert()
    {
        await browser.New("重" + tag);
        var no = (await browser.Search("重" + tag)).Single().No;

        await browser.Open("Edit", no);
        // Reusing the first group's number breaks uniqueness. The page shows the error with the
        // database's UNIQUE message, keeps the save button, and leaves the row's number unchanged.
        await browser.Post("btnSave", ("FormView1$cysalinPayeeGroupNo", first.No));
        Assert.Contains("資料儲存發生錯誤", browser.Html);
        Assert.Contains("UNIQUE", browser.Html);
        Assert.Contains("btnSave", browser.Html);
        Assert.Equal(no, (await browser.Search("重" + tag)).Single().No);
    }
}
