/*
 * Covers member profiles, password change, duplicate refusal, admin listing and editing, purchase
 * types by account status, patron search, deletion and the user report. Every member comes from
 * Make.Member, and the tests expect each one to have the last name "Perez" and the birth date 1
 * May 1990. The admin list is filtered by a unique name, so each test sees only its own members in
 * the shared database.
 */
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Tests;

[Collection("Api")]
public class UserTests(Api api)
{
    /// <summary>
    /// The admin detail is also how the tests read back a member's stored password.
    /// </summary>
    private Task<UserDetailForAdmin> Detail(int id) => api.Post<UserDetailForAdmin>("/api/User/GetUserDetailForAdmin", new { userId = id });

    /// <summary>
    /// Dates are dd/MM/yyyy strings for the registration range, and only the first page of 10 rows
    /// is read.
    /// </summary>
    private async Task<List<UserForAdmin>> List(string names, string start = null, string end = null) =>
        (await api.Post<GetUserForAdminPagination>("/api/User/GetUserForAdminPagination",
            new { number = 1, size = 10, names, startDateString = start, endDateString = end })).UsersForAdmin;

    [Fact]
    public async Task RegisteredMemberHasProfileTakesUpdateAndPassword()
    {
        var id = await Make.Member(api, names: Make.Unique("Ana"));
        var profile = await api.Get<UserProfile>($"/api/User/GetUserProfile?userId={id}");
        Assert.Equal("Perez", profile.LastName);
        Assert.Equal(new DateTime(1990, 5, 1), profile.BirthDate);
        profile.Phone = "911222333";
        profile.InterbankAccount = "CCI-1";
        Assert.True((await api.Post<ResponseSaveUser>("/api/User/UpdateUserProfile", profile)).Status);
        profile = await api.Get<UserProfile>($"/api/User/GetUserProfile?userId={id}");
        Assert.Equal(("911222333", "CCI-1"), (profile.Phone, profile.InterbankAccount));
        // The new password is confirmed by reading it back through the admin detail.
        await api.Post("/api/User/UpdatePassword", new { userId = id, password = "new" });
        Assert.Equal("new", (await Detail(id)).Password);
    }

    [Fact]
    public async Task DuplicateDocumentOrMailIsRefused()
    {
        var first = await api.Get<UserProfile>($"/api/User/GetUserProfile?userId={await Make.Member(api)}");
        // The first member's document is reused with a new mail, and registration must fail with a
        // non-empty message.
        var again = await api.Post<ResponseSaveUser>("/api/User/RegisterUser", new { first.Document, Mail = "x@y.z", Names = "Copia", BirthDate = "1990-01-01" });
        Assert.False(again.Status);
        Assert.NotEmpty(again.Message);
        var other = await api.Get<UserProfile>($"/api/User/GetUserProfile?userId={await Make.Member(api)}");
        // A mail already taken by another member is refused on profile update as well.
        other.Mail = first.Mail;
        Assert.False((await api.Post<ResponseSaveUser>("/api/User/UpdateUserProfile", other)).Status);
    }

    [Fact]
    public async Task AdminListsDetailsAndUpdatesMember()
    {
        var patronName = Make.Unique("Pat");
        var patron = await Make.Member(api, names: patronName);
        var name = Make.Unique("Luz");
        var id = await Make.Member(api, patron, name);
        // Today as both start and end of the range finds the member just made, while yesterday
        // finds nothing.
        var today = DateTime.Now.ToString("dd/MM/yyyy");
        var row = Assert.Single(await List(name, today, today));
        Assert.Equal((id, patronName + " Perez", "Pending", "01/05/1990"), (row.UserId, row.Patron, row.AccountStatus, row.BirthDate));
        var yesterday = DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy");
        Assert.Empty(await List(name, yesterday, yesterday));

        var detail = await Detail(id);
        Assert.Equal(("01/05/1990", patron, patronName + " Perez"), (detail.BirthDate, detail.PatronId, detail.NamePatron));
        // PackageId is a string here; package "2" is later listed as "Pack Ejecutivo".
        detail.PackageId = "2";
        detail.BankAccount = "B-1";
        detail.InterbankAccount = "I-1";
        detail.BirthDate = "02/06/1991";
        Assert.True(await api.Post<bool>("/api/User/UpdateUserForAdmin", detail));
        detail = await Detail(id);
        Assert.Equal(("2", "B-1", "I-1", "02/06/1991"), (detail.PackageId, detail.BankAccount, detail.InterbankAccount, detail.BirthDate));
        Assert.Equal("Pack Ejecutivo", Assert.Single(await List(name)).PackageName);
    }

    [Fact]
    public async Task PendingMemberSeesOnlyAffiliationUntilActive()
    {
        var id = await Make.Member(api);
        var url = $"/api/TypePurchase/GetTypePurchases?userId={id}";
        var types = Assert.Single(await api.Get<List<TypePurchases>>(url));
        // While pending, the member is offered only type 1 with subtype 1; once active, types 2
        // and 3 are offered instead.
        Assert.Equal((1, 1), (types.TypePurchaseId, types.SubTypePurchaseId));
        await Make.SetMember(api, id, status: "Active");
        Assert.Equal(new[] { 2, 3 }, (await api.Get<List<TypePurchases>>(url)).Select(t => t.TypePurchaseId));
    }

    [Fact]
    public async Task PatronsAreFoundByPartOfName()
    {
        var name = Make.Unique("Rosa");
        var id = await Make.Member(api, names: name);
        // name[2..] drops the first two characters, so the search must match on part of the name.
        var found = await api.Post<List<PatronDropDown>>("/api/User/GetDropDownPatrons", new { namePatron = name[2..] });
        Assert.Equal(id, Assert.Single(found).UserId);
    }

    [Fact]
    public async Task MemberWithoutPurchasesIsDeleted()
    {
        var name = Make.Unique("Del");
        var id = await Make.Member(api, names: name);
        // The member has made no purchases, so the delete must succeed, and the name no longer
        // appears in the list.
        Assert.True(await api.Post<bool>("/api/User/DeleteUser", new { userId = id }));
        Assert.Empty(await List(name));
    }

    [Fact]
    public async Task ReportIsServedWithItsColumns()
    {
        var name = Make.Unique("Rep");
        await Make.Member(api, names: name);
        var client = api.CreateClient();
        // The endpoint returns the report's file name as plain text, and that name is used to
        // download the workbook.
        var file = await client.GetStringAsync("/api/User/GetUserForReport");
        using var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(await client.GetStreamAsync("/StaticFiles/ReportUser/" + file));
        var sheet = workbook.GetSheetAt(0);
        Assert.Equal(22, sheet.GetRow(0).Cells.Count);
        // Column 1 of each data row holds the member's names.
        Assert.Contains(Enumerable.Range(1, sheet.LastRowNum).Select(r => sheet.GetRow(r).GetCell(1).StringCellValue), n => n == name);
    }
}
