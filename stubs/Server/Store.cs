// Stand-in for the insurer's back-office data behind its API and sign-in tenant: the data files of
// data/ (see data/README.md) loaded into memory at start. Changes made through the API or the
// sign-in forms stay in memory for the server's run; the files are never written. The tokens it
// issues are signed with data/tenant.json's TokenKey, so a session outlives a restart.
using System.Buffers.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIn.Server
{
    public class Account
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        // Member the account is linked to; null for an account made by sign-up until /updatemember.
        public string MemberId { get; set; }
        // Membership number given at sign-up, carried as the externalId claim until the link is made.
        public string ExternalId { get; set; }
    }

    // A mail the back office sent (certificates); tests read them from Store.Outbox.
    public record Mail(string To, string Subject, string Body, string AttachmentName, byte[] Attachment, DateTime Sent);

    public class Store
    {
        // One lock for all data and all tokens: every request works inside it.
        public readonly object Gate = new object();
        public readonly List<JsonObject> Members;
        public readonly List<Account> Accounts;
        public readonly JsonObject Contacts, Contracts, Countries, Partners, Tenant;
        public readonly JsonArray Apps;
        public readonly List<Mail> Outbox = new List<Mail>();
        readonly byte[] _tokenKey;

        public Store(string dataDir)
        {
            JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, name)));
            Members = Load("members.json").AsArray().Select(x => x.AsObject()).ToList();
            Accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(Path.Combine(dataDir, "accounts.json")));
            Contacts = Load("contacts.json").AsObject();
            Contracts = Load("contracts.json").AsObject();
            Countries = Load("countries.json").AsObject();
            Partners = Load("partners.json").AsObject();
            Tenant = Load("tenant.json").AsObject();
            _tokenKey = Convert.FromHexString(Str(Tenant["TokenKey"]));
            Apps = Load("apps.json").AsArray();
        }

        public Account AccountByEmail(string email) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public JsonObject MemberOf(Account account) =>
            account?.MemberId == null ? null : Members.FirstOrDefault(m => Str(m["Id"]) == account.MemberId);

        // A member is found by any of its membership numbers (IdInterneAdherent).
        public JsonObject MemberByNumber(string number) =>
            Members.FirstOrDefault(m => Memberships(m).Any(a => Str(a["AdhesionDetails"]["IdInterneAdherent"]) == number?.Trim()));

        public string IssueIpaasToken(Account account, DateTime expires) => IssueToken("ipaas", account.Id, expires);

        // Null for a missing, unknown or expired token.
        public Account AccountByIpaasToken(string token) =>
            ReadToken("ipaas", token) is string[] t ? Accounts.FirstOrDefault(a => a.Id == t[1]) : null;

        // A token of its kind: kind, account id, expiry (UTC ticks), a random id and the given fields,
        // then their HMAC-SHA256 signature.
        public string IssueToken(string kind, string accountId, DateTime expires, params string[] fields)
        {
            var body = Base64Url.EncodeToString(Encoding.UTF8.GetBytes(string.Join("\n", new[] { kind, accountId, expires.Ticks.ToString(CultureInfo.InvariantCulture), NewId(16) }.Concat(fields))));
            return body + "." + Signature(body);
        }

        // The fields of a token of that kind whose signature holds and that has not expired; else null.
        public string[] ReadToken(string kind, string token)
        {
            var parts = token?.Split('.');
            if (parts?.Length != 2 || parts[1] != Signature(parts[0]))
                return null;
            var fields = Encoding.UTF8.GetString(Base64Url.DecodeFromChars(parts[0])).Split('\n');
            return fields[0] == kind && Expiry(fields) > DateTime.UtcNow ? fields : null;
        }

        public static DateTime Expiry(string[] token) => new DateTime(long.Parse(token[2], CultureInfo.InvariantCulture), DateTimeKind.Utc);

        string Signature(string body) =>
            Base64Url.EncodeToString(HMACSHA256.HashData(_tokenKey, Encoding.ASCII.GetBytes(body)));

        // ---- helpers over the wire-shaped member aggregate ----

        public static IEnumerable<JsonObject> Memberships(JsonObject member) =>
            member["AdhesionsListe"]["Adhesion"].AsArray().Select(x => x.AsObject());

        public static IEnumerable<JsonObject> Beneficiaries(JsonObject membership) =>
            membership["BeneficiairesListe"]["Beneficiaire"].AsArray().Select(x => x.AsObject());

        public static IEnumerable<JsonObject> Reimbursements(JsonObject member) =>
            member["DecompteListe"]["Decompte"].AsArray().Select(x => x.AsObject());

        public static IEnumerable<JsonObject> Cards(JsonObject beneficiary) =>
            beneficiary["CarteTPListe"]?["CarteTP"]?.AsArray().Select(x => x.AsObject()) ?? Enumerable.Empty<JsonObject>();

        public static string Str(JsonNode node) => node?.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node?.ToString() ?? "";

        public static DateTime? Date(JsonNode node) =>
            DateTime.TryParse(Str(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;


        public static decimal Amount(JsonNode node) =>
            decimal.TryParse(Str(node).Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;

        public static string NewId(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
    }
}
