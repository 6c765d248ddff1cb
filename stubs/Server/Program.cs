// Stand-in for the app's two outside servers: the insurer's API (Settings.ApiUrl) and its
// OpenID Connect sign-in tenant (Settings.EmbarkUrl), in one ASP.NET Core program on 127.0.0.1.
//
// README (stubs/Server)
//   Start:      dotnet run --project stubs/Server        (port from appsettings.json "Port", default 5080)
//   ApiUrl    = http://127.0.0.1:PORT/adp/v1
//   EmbarkUrl = http://127.0.0.1:PORT/tenant            (authority = EmbarkUrl + "/" + policy, as AuthService builds it)
//   OIDC client registered in data/tenant.json: client_id YOUR_CLIENT_ID (Settings.EmbarkClientId),
//   redirect msauth.com.qualarel.openidpoc://auth, post-logout msauth.com.qualarel.openidpoc://logout.
//   Accounts (data/accounts.json):
//     alice@example.com / alice123  member 100245, English; 2 memberships, 4 beneficiaries (one ended), TP cards,
//                                   reimbursements Aug-Nov 2026 (one in USD, one third-party payment) + one pending
//                                   in Dec 2026, e-mail alerts and e-statements on, EXIMessagerie capacity.
//     bruno@example.com / bruno123  member 200318, French; 1 membership, reimbursements Oct and Nov 2026,
//                                   e-mail alerts off, e-statements on, no capacity.
//     Member 300789 (Chloé PETIT) has no account: sign up with membership number 300789.
//   Data files and the rules computed from them: data/README.md. Nothing is written back: changes
//   last for the server's run. Sessions outlast a restart: the tokens are signed with the TokenKey of
//   data/tenant.json and stay valid until they expire (a refresh token works once per run).
//
// In-process use (tests, the stand-in phone):
//   WebApplication app = StandIn.Server.StandInServer.Start(port, dataDir = null);
//     starts the server on http://127.0.0.1:port and returns once it listens; port 0 picks a free
//     port (read it back from app.Urls). dataDir defaults to the data/ folder copied beside the
//     assembly; each Start loads it afresh. Stop with app.StopAsync() / DisposeAsync().
//   app.Services.GetRequiredService<StandIn.Server.Store>() gives the server's state: Members
//     (wire-shaped JSON), Accounts, Outbox (certificate mails); lock Store.Gate while reading it.
//   Token lifetimes come from appsettings.json beside the assembly (AccessTokenMinutes,
//   RefreshTokenDays; defaults 60 and 30).
using System.Globalization;
using System.Text.Json.Nodes;
using StandIn.Server;
using static StandIn.Server.Store;

var settings = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json", true).Build();
var server = StandInServer.Start(settings.GetValue("Port", 5080));
Console.WriteLine($"Stand-in server on {server.Urls.First()}: ApiUrl = {server.Urls.First()}/adp/v1, EmbarkUrl = {server.Urls.First()}/tenant. Ctrl+C stops it.");
server.WaitForShutdown();

namespace StandIn.Server
{
    public static class StandInServer
    {
        public static WebApplication Start(int port, string dataDir = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var store = new Store(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
            var tenant = new Tenant(store, TimeSpan.FromMinutes(builder.Configuration.GetValue("AccessTokenMinutes", 60)),
                TimeSpan.FromDays(builder.Configuration.GetValue("RefreshTokenDays", 30)));
            builder.Services.AddSingleton(store).AddSingleton(tenant);
            var app = builder.Build();
            tenant.Map(app);
            Api.Map(app, store, tenant, builder.Configuration.GetValue("PartnerRadiusKm", 50.0));
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }
    }

    // The insurer's API under /adp/v1. Routes answer 403 for a missing, unknown or expired
    // iPaaSToken header (Bearer access token for /updatemail and /updatemember); otherwise 200 with
    // the business result in Statut.CodeRetour ("O" = done), as DataTransferHandlerService reads it.
    static class Api
    {
        public static void Map(WebApplication app, Store store, Tenant tenant, double radiusKm)
        {
            var api = app.MapGroup("/adp/v1");

            // Runs f for the member whose iPaaS token the request carries, inside the store's lock.
            IResult Member(HttpContext c, Func<Account, JsonObject, IResult> f)
            {
                lock (store.Gate)
                {
                    var account = store.AccountByIpaasToken(c.Request.Headers["iPaaSToken"].FirstOrDefault());
                    var member = store.MemberOf(account);
                    return member == null ? Results.StatusCode(403) : f(account, member);
                }
            }
            string Q(HttpContext c, string key) => c.Request.Query[key].ToString().Trim();
            JsonObject MembershipOf(JsonObject member, string key, string id) =>
                Memberships(member).FirstOrDefault(a => id != "" && Str(a["AdhesionDetails"][key]) == id);

            // Version gate: authorised when data/apps.json lists the bundle and system with a minimum
            // version at or below the app's; unknown apps are refused ("N").
            api.MapGet("/auth", (HttpContext c) => Member(c, (a, m) =>
            {
                var entry = store.Apps.FirstOrDefault(x => Str(x["bundle_id"]) == Q(c, "bundle_id") && Str(x["systeme"]) == Q(c, "systeme"));
                var ok = entry != null && ParseVersion(Q(c, "version")) is Version v && ParseVersion(Str(entry["VersionMinimale"])) is Version min && v >= min;
                return Results.Json(new JsonObject { ["VersionAutorisee"] = ok ? "O" : "N", ["MessagePersonalise"] = entry == null ? "" : Str(entry["MessagePersonalise"]) });
            }));

            api.MapGet("/moncompte", (HttpContext c) => Member(c, (a, m) => Answer("MonCompteResponse", Statut(),
                ("Capacite", m["Capacite"]), ("Personne", m["Personne"]), ("AdhesionsListe", m["AdhesionsListe"]))));

            api.MapGet("/decompte", (HttpContext c) => Member(c, (a, m) => Answer("RechercheDecompteResponse", Statut(),
                ("DecompteListe", new JsonObject { ["Decompte"] = new JsonArray(Reimbursements(m).OrderByDescending(d => Date(d["DateSaisie"])).Select(d => d.DeepClone()).ToArray()) }))));

            // Statement of the paid reimbursements (E, P) whose value date lies in DateDebut..DateFin;
            // none gives CodeRetour "N" without a file, which the app shows as "no statement".
            api.MapGet("/GenereReleve", (HttpContext c) => Member(c, (a, m) =>
            {
                var ok = DateTime.TryParseExact(Q(c, "DateDebut"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                    & DateTime.TryParseExact(Q(c, "DateFin"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to);
                var paid = Reimbursements(m).Where(d => (Str(d["EtatDecompte"]) == "E" || Str(d["EtatDecompte"]) == "P") && Date(d["DateValeur"]) is DateTime v && v >= from && v < to.AddDays(1))
                    .OrderBy(d => Date(d["DateValeur"])).ToList();
                if (!ok || paid.Count == 0)
                    return Answer("GenereReleveResponse", Statut("N", ok ? "Aucun remboursement sur la période" : "Période invalide"), key: "statut");
                return Answer("GenereReleveResponse", Statut(), "statut",
                    ("TypeFichier", "pdf"), ("ContenuFichier", Convert.ToBase64String(Documents.Statement(m, from, paid))));
            }));

            // EnvoiCommuniqueAssurance picks the service as the app sends it ("A" e-mail alerts,
            // "D" e-statements) and PublicationReleveDispoEspace its new state ("A" on, "D" off).
            api.MapPut("/Dematerialisation", (HttpContext c, JsonObject body) => Member(c, (a, m) =>
            {
                var service = Str(body["EnvoiCommuniqueAssurance"]) switch { "A" => "AlerteMail", "D" => "Dematerialisation", _ => null };
                var state = Str(body["PublicationReleveDispoEspace"]) switch { "A" => "O", "D" => "N", _ => null };
                if (service == null || state == null)
                    return Answer("ModificationDematResponse", Statut("N", "Demande incomplète"), key: "statut");
                (m["Personne"][service] ??= new JsonObject())["Indicateur"] = state;
                return Answer("ModificationDematResponse", Statut(), "statut", ("AlerteMail", m["Personne"]["AlerteMail"]));
            }));

            // Code "A" changes the postal address (country name from data/countries.json), "T" the phones.
            api.MapPut("/Personne", (HttpContext c, JsonObject body) => Member(c, (a, m) =>
            {
                var input = body["Personne"]?["AdresseEtContact"];
                var address = m["Personne"]["Adresse"].AsObject();
                string In(string key) => Str(input?[key]).Trim();
                var code = Str(body["CodeModificationInterneAdresseEtContact"]);
                if (input == null || (code == "A" && (In("Adresse1") == "" || In("CodePostal") == "" || In("Ville") == "" || store.Countries[In("CodePays")] == null)))
                    return Answer("ModificationPersonneResponse", Statut("N", "Adresse incomplète ou pays inconnu"));
                if (code == "A")
                {
                    address["LigneAdresse1"] = In("Adresse1");
                    address["LigneAdresse2"] = In("Adresse2");
                    address["ComplementAdresse"] = In("Adresse3");
                    address["CodePostal"] = In("CodePostal");
                    address["Ville"] = In("Ville").ToUpperInvariant();
                    address["CodePays"] = In("CodePays");
                    address["LibPays"] = Str(store.Countries[In("CodePays")]);
                }
                else if (code == "T")
                {
                    address["Telephone"] = In("NumeroTelephone");
                    address["Portable"] = In("NumeroTelephoneMobile");
                }
                else
                    return Answer("ModificationPersonneResponse", Statut("N", "Code de modification inconnu"));
                return Answer("ModificationPersonneResponse", Statut(), ("Personne", new JsonObject { ["Adresse"] = address.DeepClone() }));
            }));

            // ADHERE: a covered beneficiary (no end date), or all covered ones when IDInterne is empty;
            // RADIE: one beneficiary with an end date. The PDF is mailed to the account's e-mail.
            api.MapGet("/ObtenirCertificats", (HttpContext c) => Member(c, (a, m) =>
            {
                var membership = MembershipOf(m, "IdInterne", Q(c, "IDInterneAdhesion"));
                var termination = Q(c, "CodeModelCourrier") == "RADIE";
                var dateRef = DateTime.TryParse(Q(c, "DateRef"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Today;
                var chosen = membership == null ? new List<JsonObject>() : Beneficiaries(membership).Where(b => Q(c, "IDInterne") == "" || Str(b["IDInternePersonne"]) == Q(c, "IDInterne")).ToList();
                var ended = chosen.Where(b => Date(b["DateFinAssurance"]) is DateTime end && end <= dateRef).ToList();
                var valid = termination ? Q(c, "IDInterne") != "" && ended.Count == 1
                    : Q(c, "CodeModelCourrier") == "ADHERE" && chosen.Count > ended.Count && (Q(c, "IDInterne") == "" || ended.Count == 0);
                if (!valid)
                    return Answer("CreationCourrierResponse", Statut("N", "Certificat impossible pour ce bénéficiaire"), key: "statut");
                var pdf = Documents.Certificate(m, membership, termination, termination ? ended : chosen.Except(ended).ToList(), dateRef);
                store.Outbox.Add(new Mail(a.Email, termination ? "Certificat de radiation" : "Attestation d'adhésion",
                    "Veuillez trouver ci-joint le document demandé depuis votre application.", termination ? "CertificatRadiation.pdf" : "AttestationAdhesion.pdf", pdf, DateTime.Now));
                return Answer("CreationCourrierResponse", Statut(), "statut", ("Adresse", m["Personne"]["Adresse"]));
            }));

            // The contact card of the dedicated team of the member's first membership.
            api.MapGet("/Contact", (HttpContext c) => Member(c, (a, m) =>
            {
                var contact = store.Contacts[Str(Memberships(m).First()["AdhesionDetails"]["EquipeDediee"]["IDInterne"])];
                return contact == null ? Answer("RechercheContactResponse", Statut("N", "Aucun contact")) : Answer("RechercheContactResponse", Statut(), ("Contact", contact));
            }));

            api.MapGet("/Garanties", (HttpContext c) => Member(c, (a, m) =>
            {
                var membership = MembershipOf(m, "IdInterne", Q(c, "IDInterneAdhesion"));
                var contract = membership == null ? null : store.Contracts[Str(membership["AdhesionDetails"]["Contrat"]["Police"])]?.AsObject();
                if (contract == null)
                    return Answer("RechercheGarantieResponse", Statut("N", "Adhésion inconnue"));
                return Answer("RechercheGarantieResponse", Statut(), ("ContenuFichier", Convert.ToBase64String(Documents.Guarantees(m, membership, contract))),
                    ("Garanties", new JsonObject { ["TypeFichier"] = "pdf" }));
            }));

            // Tiers-payant cards of the membership IDExterne, all or those of one IDAttestation.
            List<(JsonObject, JsonObject)> CardsOf(JsonObject membership, string attestation) => membership == null ? new List<(JsonObject, JsonObject)>()
                : Beneficiaries(membership).SelectMany(b => Cards(b).Select(card => (b, card))).Where(x => attestation == "" || Str(x.card["IDAttestation"]) == attestation).ToList();
            api.MapGet("/CarteTP", (HttpContext c) => Member(c, (a, m) =>
            {
                var membership = MembershipOf(m, "IdExterne", Q(c, "IDExterne"));
                var cards = CardsOf(membership, Q(c, "IDAttestation"));
                return Q(c, "IDAttestation") == "" || cards.Count == 0 ? Results.NotFound() : Results.File(Documents.CardZip(m, membership, cards), "application/zip", "CarteTP.zip");
            }));
            api.MapGet("/Courrier", (HttpContext c) => Member(c, (a, m) =>
            {
                var cards = CardsOf(MembershipOf(m, "IdExterne", Q(c, "IDExterne")), Q(c, "IDAttestation"));
                return cards.Count == 0 ? Results.NotFound() : Results.File(Documents.CardLetter(m, cards), "application/pdf", "CourrierCarteTP.pdf");
            }));

            // Partners of the practitioner code within PartnerRadiusKm of the position, nearest first,
            // split into network / out-of-network; the list carries no detail blocks (see Details).
            string[] detailKeys = { "Contact", "Qualifications", "Horaires", "GratuiteParking", "Mobilite", "EspaceEnfant", "Optique" };
            JsonObject Partner(JsonNode ps, bool details)
            {
                var copy = ps.DeepClone().AsObject();
                foreach (var key in details ? new[] { "CodesPraticien", "Reseau" } : detailKeys.Append("CodesPraticien").Append("Reseau"))
                    copy.Remove(key);
                return copy;
            }
            bool Practises(JsonNode ps, string code) => ps["CodesPraticien"].AsArray().Any(x => Str(x) == code);
            api.MapGet("/GeolocalisationListe", (HttpContext c) => Member(c, (a, m) =>
            {
                if (!double.TryParse(Q(c, "Latitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    || !double.TryParse(Q(c, "Longitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                    return Answer("GeolocalisationListeResponse", Statut("N", "Position invalide"));
                var near = store.Partners["PS"].AsArray().Where(ps => Practises(ps, Q(c, "CodePraticien")))
                    .Select(ps => (ps, km: Km(lat, lon, Coordinate(ps, "Latitude"), Coordinate(ps, "Longitude")))).Where(x => x.km <= radiusKm).OrderBy(x => x.km).ToList();
                JsonArray List(bool network)
                {
                    var partners = near.Where(x => x.ps["Reseau"].GetValue<bool>() == network).Select(x => (JsonNode)Partner(x.ps, false)).ToArray();
                    return partners.Length == 0 ? new JsonArray() : new JsonArray(new JsonObject { ["PS"] = new JsonArray(partners) });
                }
                var urls = store.Partners["ReseauxExternes"].AsArray().Where(n => Practises(n, Q(c, "CodePraticien")))
                    .Select(n => (JsonNode)new JsonObject { ["URL"] = new JsonObject { ["PSName"] = Str(n["PSName"]), ["URL"] = Str(n["URL"]) } }).ToArray();
                return Answer("GeolocalisationListeResponse", Statut(), ("ListePSReseau", List(true)), ("ListePSHorsReseau", List(false)), ("ListeURL", new JsonArray(urls)));
            }));
            api.MapGet("/GeolocalisationDetails", (HttpContext c) => Member(c, (a, m) =>
            {
                var ps = store.Partners["PS"].AsArray().FirstOrDefault(x => Str(x["IDPS"]) == Q(c, "IDPS") && Str(x["PartenaireGeoloc"]) == Q(c, "PartenaireGeoloc"));
                return ps == null ? Answer("GeolocalisationDetailsResponse", Statut("N", "Professionnel inconnu"))
                    : Answer("GeolocalisationDetailsResponse", Statut(), ("PS", Partner(ps, true)));
            }));

            // Language change: the codes EditLanguageViewModel handles, from the member's stored state
            // (rules in data/README.md); CodeErreur is left out on success as the app reads it first.
            api.MapMethods("/ModificationLangue", new[] { "PATCH" }, (HttpContext c, JsonObject body) => Member(c, (a, m) =>
            {
                var stored = Str(m["Personne"]["CodeLangue"]);
                var wanted = Str(body["LangueNouvelle"]);
                var error = Memberships(m).All(x => Str(x["AdhesionDetails"]["IdInterneAdherent"]) != Str(body["IDInterneMembre"])) || (wanted != "FRA" && wanted != "ENG") ? "E001"
                    : !string.Equals(Str(body["NumeroPortable"]), a.Email, StringComparison.OrdinalIgnoreCase) ? "F001"
                    : Str(m["Personne"]["Adresse"]["Email"]) == "" ? "F002"
                    : wanted == stored || Str(body["LangueActuelle"]) != stored ? "F003"
                    : Memberships(m).Count() > 1 && Str(body["ChoixUtilisateur"]) != "O" ? "F004"
                    : null;
                if (error == null)
                    m["Personne"]["CodeLangue"] = wanted;
                return Results.Json(new JsonObject { ["Statut"] = error == null ? Statut() : Statut("N", "Changement de langue refusé", error) });
            }));

            // Bearer routes: the contact e-mail after a sign-in name change, and the link of a new account.
            api.MapPost("/updatemail", async (HttpContext c) =>
            {
                var body = await c.Request.ReadFromJsonAsync<JsonObject>();
                lock (store.Gate)
                {
                    var member = store.MemberOf(tenant.AccountByAccessToken(c.Request.Headers.Authorization));
                    if (member == null)
                        return Results.StatusCode(403);
                    if (!Str(body?["email"]).Contains('@'))
                        return Results.BadRequest();
                    member["Personne"]["Adresse"]["Email"] = Str(body["email"]).Trim();
                    return Results.Ok();
                }
            });
            api.MapPost("/updatemember", (HttpContext c) =>
            {
                lock (store.Gate)
                {
                    var account = tenant.AccountByAccessToken(c.Request.Headers.Authorization);
                    if (account == null)
                        return Results.StatusCode(403);
                    if (account.MemberId == null)
                    {
                        var member = store.MemberByNumber(account.ExternalId);
                        if (member == null)
                            return Results.NotFound();
                        account.MemberId = Str(member["Id"]);
                        account.ExternalId = null;
                    }
                    return Results.Ok();
                }
            });
        }

        static JsonObject Statut(string code = "O", string message = "", string error = null)
        {
            var statut = new JsonObject { ["CodeRetour"] = code, ["MsgRetour"] = message, ["IndicateurTRT"] = "" };
            if (error != null)
            {
                statut["CodeErreur"] = error;
                statut["MessageErreur"] = message;
            }
            return statut;
        }

        // { root: { key: statut, fields... } } with copies of the stored nodes.
        static IResult Answer(string root, JsonObject statut, params (string Key, JsonNode Value)[] fields) => Answer(root, statut, "Statut", fields);

        static IResult Answer(string root, JsonObject statut, string key, params (string Key, JsonNode Value)[] fields)
        {
            var body = new JsonObject { [key] = statut };
            foreach (var (name, value) in fields)
                body[name] = value?.DeepClone();
            return Results.Json(new JsonObject { [root] = body });
        }

        static Version ParseVersion(string s) => Version.TryParse(s.Contains('.') ? s : s + ".0", out var v) ? v : null;

        static double Coordinate(JsonNode ps, string key) =>
            double.TryParse(Str(ps["Localisation"]?[key]), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : double.NaN;

        // Great-circle distance in km (NaN coordinates never match).
        static double Km(double lat1, double lon1, double lat2, double lon2)
        {
            double R(double deg) => deg * Math.PI / 180;
            var h = Math.Pow(Math.Sin(R(lat2 - lat1) / 2), 2) + Math.Cos(R(lat1)) * Math.Cos(R(lat2)) * Math.Pow(Math.Sin(R(lon2 - lon1) / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(h));
        }
    }
}
