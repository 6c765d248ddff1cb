// Stand-in for the insurer's document production: the PDFs and card images its API hands out,
// made from the member's stored data (statement of a month, guarantees table, certificates,
// tiers-payant card letter and card images). Pdf is a minimal hand-written PDF 1.4 writer
// (A4, Helvetica, WinAnsi text); Png writes grey-scale images with a 5x7 dot font.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using static StandIn.Server.Store;

namespace StandIn.Server
{
    public class Pdf
    {
        const float Left = 50, Right = 545, Top = 800, Bottom = 50;
        readonly List<StringBuilder> _pages = new List<StringBuilder>();
        StringBuilder _page;
        float _y;

        public Pdf() => NewPage();

        void NewPage()
        {
            _pages.Add(_page = new StringBuilder());
            _y = Top;
        }

        void Room(float height)
        {
            if (_y - height < Bottom)
                NewPage();
        }

        // One line of text, wrapped at the right margin.
        public Pdf Line(string text, float size = 10, bool bold = false)
        {
            var max = (int)((Right - Left) / (size * 0.5f));
            foreach (var part in Wrap(text ?? "", max))
            {
                Room(size * 1.4f);
                Put(Left, part, size, bold);
                _y -= size * 1.4f;
            }
            return this;
        }

        // Cells at given x positions on one line; a cell is cut to the room before the next one.
        public Pdf Row(float size, bool bold, params (float X, string Text)[] cells)
        {
            Room(size * 1.4f);
            for (int i = 0; i < cells.Length; i++)
            {
                var room = (i + 1 < cells.Length ? cells[i + 1].X : Right) - cells[i].X;
                var text = cells[i].Text ?? "";
                var max = (int)(room / (size * 0.5f)) - 1;
                Put(cells[i].X, text.Length > max ? text.Substring(0, Math.Max(0, max - 1)) + "." : text, size, bold);
            }
            _y -= size * 1.4f;
            return this;
        }

        public Pdf Rule()
        {
            Room(6);
            _page.Append(FormattableString.Invariant($"0.5 w {Left} {_y + 8} m {Right} {_y + 8} l S\n"));
            _y -= 4;
            return this;
        }

        public Pdf Gap(float height = 8)
        {
            _y -= height;
            return this;
        }

        void Put(float x, string text, float size, bool bold) =>
            _page.Append(FormattableString.Invariant($"BT /{(bold ? "F2" : "F1")} {size} Tf {x} {_y} Td ({Escape(text)}) Tj ET\n"));

        static IEnumerable<string> Wrap(string text, int max)
        {
            var line = "";
            foreach (var word in text.Split(' '))
            {
                if (line.Length > 0 && line.Length + 1 + word.Length > max)
                {
                    yield return line;
                    line = "";
                }
                line = line.Length == 0 ? word : line + " " + word;
            }
            yield return line;
        }

        // PDF string in WinAnsiEncoding, written with octal escapes so the file stays ASCII.
        static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (var ch in text)
            {
                int code = ch == '€' ? 0x80 : ch == '’' ? 0x92 : ch == '—' ? 0x97 : ch == '\u202F' ? ' ' : ch < 256 ? ch : '?';
                if (code == '(' || code == ')' || code == '\\')
                    sb.Append('\\').Append((char)code);
                else if (code < 32 || code > 126)
                    sb.Append('\\').Append(Convert.ToString(code, 8).PadLeft(3, '0'));
                else
                    sb.Append((char)code);
            }
            return sb.ToString();
        }

        public byte[] ToBytes()
        {
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", _pages.Select((_, i) => $"{5 + 2 * i} 0 R")) + $"] /Count {_pages.Count} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < _pages.Count; i++)
            {
                var content = _pages[i].ToString();
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {6 + 2 * i} 0 R >>");
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}endstream");
            }
            var file = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(file.Length);
                file.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = file.Length;
            file.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                file.Append($"{offset:D10} 00000 n \n");
            file.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(file.ToString());
        }
    }

    public static class Documents
    {
        static bool French(JsonObject member) => Str(member["Personne"]["CodeLangue"]) == "FRA";
        static string L(bool fr, string french, string english) => fr ? french : english;
        static CultureInfo Culture(bool fr) => CultureInfo.GetCultureInfo(fr ? "fr-FR" : "en-GB");
        static string Day(JsonNode date) => Date(date)?.ToString("dd/MM/yyyy") ?? "";
        static string Money(decimal amount, string currency, bool fr) => amount.ToString("N2", Culture(fr)) + " " + currency;
        static string FullName(JsonObject person) => $"{Str(person["LibCivilite"])} {Str(person["Prenom"])} {Str(person["Nom"])}".Trim();

        // Letterhead: insurer, title, member's name, number and postal address.
        static Pdf Head(JsonObject member, string title, string subtitle, bool fr)
        {
            var person = member["Personne"].AsObject();
            var address = person["Adresse"].AsObject();
            var pdf = new Pdf().Line("QUALAREL EXPAT", 16, true).Line(title, 13, true);
            if (subtitle != null)
                pdf.Line(subtitle, 11);
            pdf.Gap().Line(FullName(person), 10, true);
            foreach (var key in new[] { "LigneAdresse1", "LigneAdresse2", "ComplementAdresse" })
                if (Str(address[key]) != "")
                    pdf.Line(Str(address[key]));
            pdf.Line($"{Str(address["CodePostal"])} {Str(address["Ville"])}").Line(Str(address["LibPays"]));
            var number = Str(Memberships(member).First()["AdhesionDetails"]["IdInterneAdherent"]);
            return pdf.Line(L(fr, "N° d'adhérent : ", "Membership number: ") + number).Gap();
        }

        static byte[] Foot(Pdf pdf, bool fr) =>
            pdf.Gap(16).Line(L(fr, "Document établi le ", "Document issued on ") + DateTime.Now.ToString("dd/MM/yyyy"), 8).ToBytes();

        // Statement of the paid reimbursements (value date in the period), one block per payment.
        public static byte[] Statement(JsonObject member, DateTime from, List<JsonObject> payments)
        {
            var fr = French(member);
            var pdf = Head(member, L(fr, "Relevé de remboursements", "Statement of reimbursements"),
                L(fr, "Période : ", "Period: ") + from.ToString("MMMM yyyy", Culture(fr)), fr);
            var totals = new Dictionary<string, decimal>();
            foreach (var payment in payments)
            {
                var currency = Str(payment["IDExterneDevise"]);
                var acts = payment["ActeListe"]["Acte"].AsArray().Select(x => x.AsObject()).ToList();
                var paid = acts.Sum(a => Amount(a["MontantReglement"]));
                totals[currency] = totals.GetValueOrDefault(currency) + paid;
                pdf.Line(L(fr, $"Paiement du {Day(payment["DateValeur"])} à {Str(payment["Beneficiaire"])} : ",
                    $"Payment of {Day(payment["DateValeur"])} to {Str(payment["Beneficiaire"])}: ") + Money(paid, currency, fr), 10, true);
                pdf.Row(8, true, (50, L(fr, "Date", "Date")), (105, L(fr, "Bénéficiaire", "Beneficiary")), (205, L(fr, "Acte", "Care")),
                    (365, L(fr, "Frais réels", "Real costs")), (430, L(fr, "Sécu", "Soc. sec.")), (485, L(fr, "Remboursé", "Paid")));
                foreach (var act in acts)
                    pdf.Row(8, false, (50, Day(act["DateActe"])), (105, $"{Str(act["Prenom"])} {Str(act["Nom"])}"), (205, Str(act["LibActe"])),
                        (365, Money(Amount(act["MontantFraisReels"]), Str(act["IDExterneDeviseFraisReels"]), fr)),
                        (430, Amount(act["MontantSecuSociale"]).ToString("N2", Culture(fr))),
                        (485, Money(Amount(act["MontantReglement"]), currency, fr)));
                pdf.Rule().Gap(4);
            }
            foreach (var total in totals)
                pdf.Line(L(fr, "Total remboursé : ", "Total paid: ") + Money(total.Value, total.Key, fr), 11, true);
            return Foot(pdf, fr);
        }

        // Guarantees of one membership: contract, covered beneficiaries and the contract's table.
        public static byte[] Guarantees(JsonObject member, JsonObject membership, JsonObject contract)
        {
            var fr = French(member);
            var details = membership["AdhesionDetails"].AsObject();
            var pdf = Head(member, L(fr, "Mes garanties", "My benefits"), Str(details["Contrat"]["LibContrat"]), fr)
                .Line(L(fr, "Contrat n° ", "Policy no. ") + Str(details["Contrat"]["Police"]) + " — " + Str(details["Produit"]["LibAssureur"]))
                .Line(L(fr, "Zone de couverture : ", "Area of cover: ") + Str(contract["Zone"]));
            if (Str(contract["Plafond"]) != "")
                pdf.Line(L(fr, "Plafond annuel : ", "Annual limit: ") + Str(contract["Plafond"]));
            pdf.Gap().Line(L(fr, "Bénéficiaires", "Beneficiaries"), 11, true);
            foreach (var b in Beneficiaries(membership))
                pdf.Row(9, false, (50, $"{Str(b["Prenom"])} {Str(b["Nom"])}"), (200, Str(b["LibLienFamilial"])),
                    (330, L(fr, "du ", "from ") + Day(b["DateDebutAssurance"]) + (Date(b["DateFinAssurance"]) == null ? "" : L(fr, " au ", " to ") + Day(b["DateFinAssurance"]))));
            pdf.Gap().Line(L(fr, "Tableau des garanties", "Table of benefits"), 11, true)
                .Row(9, true, (50, L(fr, "Poste", "Benefit")), (250, L(fr, "Remboursement", "Cover")), (410, L(fr, "Limite", "Limit")));
            foreach (var g in contract["Garanties"].AsArray())
                pdf.Row(9, false, (50, Str(g["Poste"])), (250, Str(g["Niveau"])), (410, Str(g["Plafond"])));
            return Foot(pdf.Rule(), fr);
        }

        // Membership (ADHERE) or termination (RADIE) certificate for the given beneficiaries.
        public static byte[] Certificate(JsonObject member, JsonObject membership, bool termination, List<JsonObject> beneficiaries, DateTime dateRef)
        {
            var fr = French(member);
            var details = membership["AdhesionDetails"].AsObject();
            var pdf = Head(member, termination ? L(fr, "Certificat de radiation", "Termination certificate") : L(fr, "Attestation d'adhésion", "Membership certificate"), null, fr)
                .Line(L(fr, "QUALAREL EXPAT certifie que les personnes suivantes ", "QUALAREL EXPAT certifies that the following persons ")
                    + (termination ? L(fr, "ne sont plus couvertes par le contrat ", "are no longer covered by the policy ") : L(fr, "sont couvertes par le contrat ", "are covered by the policy "))
                    + $"{Str(details["Contrat"]["LibContrat"])} (n° {Str(details["Contrat"]["Police"])}) " + L(fr, "à la date du ", "on ") + dateRef.ToString("dd/MM/yyyy") + ".").Gap();
            foreach (var b in beneficiaries)
                pdf.Row(10, false, (50, $"{Str(b["Prenom"])} {Str(b["Nom"])}"), (210, L(fr, "né(e) le ", "born ") + Day(b["DateNaissance"])), (330, Str(b["LibLienFamilial"])),
                    (430, termination ? L(fr, "radié(e) le ", "ended ") + Day(b["DateFinAssurance"]) : L(fr, "depuis le ", "since ") + Day(b["DateDebutAssurance"])));
            return Foot(pdf, fr);
        }

        // Cover letter of the tiers-payant cards (all of the membership, or those of one attestation).
        public static byte[] CardLetter(JsonObject member, List<(JsonObject Beneficiary, JsonObject Card)> cards)
        {
            var fr = French(member);
            var pdf = Head(member, L(fr, "Votre carte de tiers payant", "Your third-party payment card"), null, fr)
                .Line(L(fr, "Présentez votre carte aux professionnels de santé pour ne pas avancer les frais couverts.",
                    "Show your card to health professionals so that you do not pay the covered costs upfront.")).Gap();
            foreach (var (b, card) in cards)
                pdf.Row(10, false, (50, $"{Str(b["Prenom"])} {Str(b["Nom"])}"), (200, Str(card["IDCarteTP"])),
                    (330, L(fr, "valable du ", "valid from ") + Day(card["DateDebut"]) + L(fr, " au ", " to ") + Day(card["DateFin"])));
            return Foot(pdf, fr);
        }

        // ZIP of the card images as the app's FileService reads them: per card, entries ending in
        // _recto{n}, _verso{n+1}, _datamatrix{n+2} with n = 1, 4, 7...
        public static byte[] CardZip(JsonObject member, JsonObject membership, List<(JsonObject Beneficiary, JsonObject Card)> cards)
        {
            var details = membership["AdhesionDetails"].AsObject();
            var team = Str(details["EquipeDediee"]["LibEquipe"]);
            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                int n = 1;
                foreach (var (b, card) in cards)
                {
                    var id = Str(card["IDCarteTP"]);
                    void Add(string name, byte[] bytes)
                    {
                        using var entry = zip.CreateEntry(name).Open();
                        entry.Write(bytes);
                    }
                    Add($"CarteTP_{id}_recto{n}.png", Png.Text(
                        Str(details["Produit"]["LibAssureur"]), Str(card["LibCarteTP"]), "", $"{Str(b["Prenom"])} {Str(b["Nom"])}", $"NO {id}",
                        $"ADHERENT {Str(details["IdInterneAdherent"])}", $"DU {Day(card["DateDebut"])} AU {Day(card["DateFin"])}"));
                    Add($"CarteTP_{id}_verso{n + 1}.png", Png.Text(
                        Str(details["Contrat"]["LibContrat"]), $"POLICE {Str(details["Contrat"]["Police"])}", "", team, $"ATTESTATION {Str(card["IDAttestation"])}"));
                    Add($"CarteTP_{id}_datamatrix{n + 2}.png", Png.Bits($"{id}|{Str(card["IDAttestation"])}|{Str(details["IdInterneAdherent"])}|{Day(card["DateFin"])}"));
                    n += 3;
                }
            }
            return stream.ToArray();
        }
    }

    // Grey-scale PNG: lines of text in a 5x7 dot font, or the bytes of a text as a square of modules.
    public static class Png
    {
        static readonly Dictionary<char, string> Font = new Dictionary<char, string>
        {
            ['A'] = "01110100011000111111100011000110001", ['B'] = "11110100011000111110100011000111110",
            ['C'] = "01110100011000010000100001000101110", ['D'] = "11100100101000110001100011001011100",
            ['E'] = "11111100001000011110100001000011111", ['F'] = "11111100001000011110100001000010000",
            ['G'] = "01110100011000010111100011000101111", ['H'] = "10001100011000111111100011000110001",
            ['I'] = "01110001000010000100001000010001110", ['J'] = "00111000100001000010000101001001100",
            ['K'] = "10001100101010011000101001001010001", ['L'] = "10000100001000010000100001000011111",
            ['M'] = "10001110111010110101100011000110001", ['N'] = "10001100011100110101100111000110001",
            ['O'] = "01110100011000110001100011000101110", ['P'] = "11110100011000111110100001000010000",
            ['Q'] = "01110100011000110001101011001001101", ['R'] = "11110100011000111110101001001010001",
            ['S'] = "01111100001000001110000010000111110", ['T'] = "11111001000010000100001000010000100",
            ['U'] = "10001100011000110001100011000101110", ['V'] = "10001100011000110001100010101000100",
            ['W'] = "10001100011000110101101011010101010", ['X'] = "10001100010101000100010101000110001",
            ['Y'] = "10001100011000101010001000010000100", ['Z'] = "11111000010001000100010001000011111",
            ['0'] = "01110100011001110101110011000101110", ['1'] = "00100011000010000100001000010001110",
            ['2'] = "01110100010000100010001000100011111", ['3'] = "11111000100010000010000011000101110",
            ['4'] = "00010001100101010010111110001000010", ['5'] = "11111100001111000001000011000101110",
            ['6'] = "00110010001000011110100011000101110", ['7'] = "11111000010001000100010000100001000",
            ['8'] = "01110100011000101110100011000101110", ['9'] = "01110100011000101111000010001001100",
            ['-'] = "00000000000000011111000000000000000", ['/'] = "00000000010001000100010001000000000",
            ['.'] = "00000000000000000000000000110001100", [':'] = "00000011000110000000011000110000000",
            ['|'] = "00100001000010000100001000010000100", ['\''] = "01100001000100000000000000000000000",
        };

        public static byte[] Text(params string[] lines)
        {
            const int scale = 2, width = 480, height = 300;
            var pixels = new byte[width * height];
            Array.Fill(pixels, (byte)255);
            for (int l = 0; l < lines.Length; l++)
            {
                var text = new string(lines[l].Normalize(NormalizationForm.FormD).Where(ch => ch < 128).ToArray()).ToUpperInvariant();
                for (int i = 0; i < text.Length && 16 + (i + 1) * 6 * scale < width; i++)
                    if (Font.TryGetValue(text[i], out var glyph))
                        for (int bit = 0; bit < 35; bit++)
                            if (glyph[bit] == '1')
                                for (int dy = 0; dy < scale; dy++)
                                    for (int dx = 0; dx < scale; dx++)
                                        pixels[(20 + l * 9 * scale * 2 + (bit / 5) * scale + dy) * width + 16 + i * 6 * scale + (bit % 5) * scale + dx] = 0;
            }
            return Encode(width, height, pixels);
        }

        // Each byte of the UTF-8 text is one row of 8 modules (black = 1), in a quiet zone.
        public static byte[] Bits(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            const int module = 4, quiet = 2;
            int width = (8 + 2 * quiet) * module, height = (bytes.Length + 2 * quiet) * module;
            var pixels = new byte[width * height];
            Array.Fill(pixels, (byte)255);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int row = y / module - quiet, col = x / module - quiet;
                    if (row >= 0 && row < bytes.Length && col >= 0 && col < 8 && (bytes[row] >> (7 - col) & 1) == 1)
                        pixels[y * width + x] = 0;
                }
            return Encode(width, height, pixels);
        }

        static byte[] Encode(int width, int height, byte[] pixels)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width, width);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; // 8-bit grey, no interlace
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buffer = new byte[data.Length + 12];
            BigEndian(buffer, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buffer, 4);
            data.CopyTo(buffer, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= buffer[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(buffer, data.Length + 8, (int)~crc);
            s.Write(buffer);
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }
}
