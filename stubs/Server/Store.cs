// Stand-in for the insurer's back-office data behind its API and sign-in tenant: the data files of
// data/ (see data/README.md) loaded into memory at start. Changes made through the API or the
// sign-in forms stay in memory for the server's run; the files are never written.
using System.Globalization;
using System.Security.Cryptography;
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
        readonly Dictionary<string, (string AccountId, DateTime Expires)> _ipaasTokens = new Dictionary<string, (string, DateTime)>();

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
            Apps = Load("apps.json").AsArray();
        }

        public Account AccountByEmail(string email) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public JsonObject MemberOf(Account account) =>
            account?.MemberId == null ? null : Members.FirstOrDefault(m => Str(m["Id"]) == account.MemberId);

        // A member is found by any of its membership numbers (IdInterneAdherent).
        public JsonObject MemberByNumber(string number) =>
            Members.FirstOrDefault(m => Memberships(m).Any(a => Str(a["AdhesionDetails"]["IdInterneAdherent"]) == number?.Trim()));

        public string IssueIpaasToken(Account account, DateTime expires)
        {
            var token = NewId(32);
            _ipaasTokens[token] = (account.Id, expires);
            return token;
        }

        // Null for a missing, unknown or expired token.
        public Account AccountByIpaasToken(string token) =>
            token != null && _ipaasTokens.TryGetValue(token, out var t) && t.Expires > DateTime.UtcNow
                ? Accounts.FirstOrDefault(a => a.Id == t.AccountId) : null;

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
