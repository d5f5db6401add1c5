// Stand-in for the warehouse web API (the PHP endpoints at Config.URL), which can't be had here.
// It keeps pallets, locations and stock in memory, takes pallets and locations from a data file,
// and answers every call in shared/api.md in the flat JSON the forms parse, on loopback only.
// Start: WarehouseApi.exe PREFIX DATAFILE, e.g. http://127.0.0.1:8080/obridor/api/ warehouse.txt
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace OBRIDOR.Stubs
{
    public class WarehouseApi
    {
        class Pallet { public string PalletID, Code, DatetimeCreate; public int PCS; public bool Finished; }
        class Location { public int ID_Location; public string Name; }
        class Stock { public int ID_Stock, ID_Location, PCS; public string PalletID, Note, Code, impid, User; }

        readonly List<Pallet> pallets = new List<Pallet>();
        readonly List<Location> locations = new List<Location>();
        readonly List<Stock> stock = new List<Stock>();
        readonly int unpackArea;
        int lastIdStock;
        HttpListener listener;

        /// <summary>
        /// Data file lines: "pallet;PalletID;Code;PCS;DatetimeCreate" and
        /// "location;ID_Location;Location", with ";unpack" after the unpack area.
        /// </summary>
        public WarehouseApi(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                string[] f = line.Split(';');
                if (f[0] == "pallet")
                    pallets.Add(new Pallet { PalletID = f[1], Code = f[2], PCS = int.Parse(f[3]), DatetimeCreate = f[4] });
                else if (f[0] == "location")
                {
                    locations.Add(new Location { ID_Location = int.Parse(f[1]), Name = f[2] });
                    if (f.Length > 3 && f[3] == "unpack")
                        unpackArea = int.Parse(f[1]);
                }
            }
        }

        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread serve = new Thread(Serve);
            serve.IsBackground = true;
            serve.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>Answers one request at a time until the listener closes.</summary>
        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                string reply = null;
                try
                {
                    reply = Answer(Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath), ctx.Request.QueryString);
                    if (reply == null)
                        ctx.Response.StatusCode = 404;
                }
                catch (FormatException)
                {
                    ctx.Response.StatusCode = 400;
                }
                byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>One object of the reply: key, value, key, value...; every value as a string.</summary>
        static string Row(params object[] pairs)
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < pairs.Length; i += 2)
                sb.Append(i == 0 ? "\"" : ",\"").Append(pairs[i]).Append("\":\"").Append(pairs[i + 1]).Append('"');
            return sb.Append('}').ToString();
        }

        static string Reply(IEnumerable<string> rows)
        {
            return "[" + string.Join(",", rows) + "]";
        }

        static string ReplyOne(params object[] pairs)
        {
            return Reply(new List<string> { Row(pairs) });
        }

        List<Stock> OfPallet(string palletId)
        {
            return stock.Where(s => Same(s.PalletID, palletId)).ToList();
        }

        string LocationName(int id)
        {
            return locations.Where(l => l.ID_Location == id).Select(l => l.Name).FirstOrDefault();
        }

        /// <summary>The rows unpacked from the pallet (Note) for the item code.</summary>
        IEnumerable<Stock> Unpacked(string palletId, string code)
        {
            return stock.Where(s => Same(s.Note, palletId) && Same(s.Code, code));
        }

        IEnumerable<Stock> OfCodeAt(string code, string idLocation)
        {
            return stock.Where(s => Same(s.Code, code) && s.ID_Location == int.Parse(idLocation));
        }

        void Add(Stock row)
        {
            row.ID_Stock = ++lastIdStock;
            stock.Add(row);
        }

        /// <summary>The reply to one call, or null for a call the API does not have.</summary>
        string Answer(string call, NameValueCollection q)
        {
            Func<string, string> arg = name => q[name] ?? "";
            switch (call)
            {
                case "SelectIntblPallet":
                    return Reply(pallets.Where(p => Same(p.PalletID, arg("Palletid")))
                        .Select(p => Row("PalletID", p.PalletID, "Code", p.Code, "PCS", p.PCS)));
                case "Selecttbllocation":
                    return Reply(locations.Where(l => Same(l.Name, arg("Location")))
                        .Select(l => Row("ID_Location", l.ID_Location, "Location", l.Name)));
                case "CheckDupInStock":
                {
                    List<Stock> rows = OfPallet(arg("palletid"));
                    if (rows.Count == 0)
                        return ReplyOne("cC", 0);
                    Stock s = rows[0];
                    return ReplyOne("cC", rows.Count, "PalletID", s.PalletID, "Code", s.Code, "PCS", s.PCS, "Location", LocationName(s.ID_Location));
                }
                case "InssertImportStock":
                {
                    Pallet p = pallets.FirstOrDefault(x => Same(x.PalletID, arg("Barcode")));
                    if (p == null)
                        return ReplyOne("cC", 0);
                    Add(new Stock { PalletID = p.PalletID, ID_Location = int.Parse(arg("Location")), Code = arg("Code"),
                        PCS = int.Parse(arg("Pcs")), impid = arg("impid"), User = arg("User") });
                    return ReplyOne("cC", 1);
                }
                case "SelecttblStock":
                    return Reply(stock.Where(s => s.impid == arg("impid"))
                        .Select(s => Row("PalletID", s.PalletID, "Code", s.Code, "PCS", s.PCS, "Location", LocationName(s.ID_Location))));
                case "TransferPallet":
                {
                    List<Stock> rows = OfPallet(arg("Palletid"));
                    foreach (Stock s in rows)
                    {
                        s.ID_Location = int.Parse(arg("Location"));
                        s.User = arg("User");
                    }
                    return ReplyOne("cC", rows.Count);
                }
                case "CheckDupInStock_Code":
                    return ReplyOne("cC", OfCodeAt(arg("Code"), arg("Location")).Count());
                case "GetInfomationFirstinStock":
                    return Reply(OfCodeAt(arg("Code"), arg("Location")).Take(1)
                        .Select(s => Row("ID_Stock", s.ID_Stock, "ID_Location", s.ID_Location, "Code", s.Code, "PCS", s.PCS)));
                case "UpdatePcs_transferCode":
                {
                    Stock first = stock.FirstOrDefault(s => s.ID_Stock == int.Parse(arg("FirstIdStock")));
                    Stock last = stock.FirstOrDefault(s => s.ID_Stock == int.Parse(arg("LastIdStock")));
                    if (first == null || last == null)
                        return ReplyOne("cC", 0);
                    int pcs = int.Parse(arg("FirstPcs"));
                    first.PCS -= pcs;
                    last.PCS += pcs;
                    return ReplyOne("cC", 1);
                }
                case "SelectIntblPalletExistStatus":
                {
                    Pallet p = pallets.FirstOrDefault(x => Same(x.PalletID, arg("Palletid")) && !x.Finished);
                    if (p == null || OfPallet(p.PalletID).Count == 0)
                        return ReplyOne("cC", 0);
                    return ReplyOne("cC", 1, "PalletID", p.PalletID, "Code", p.Code, "PCS", p.PCS, "DatetimeCreate", p.DatetimeCreate);
                }
                case "UpdateLocation":
                {
                    List<Stock> rows = OfPallet(arg("Pallet"));
                    foreach (Stock s in rows)
                        s.ID_Location = unpackArea;
                    return ReplyOne("cC", rows.Count);
                }
                case "CheckCode_palletInStockUnpack":
                    return ReplyOne("cC", OfPallet(arg("PalletId")).Count(s => Same(s.Code, arg("Code"))));
                case "CheckSumPcsInStock":
                {
                    List<Stock> rows = Unpacked(arg("palletid"), arg("Code")).ToList();
                    return ReplyOne("cC", rows.Count, "sPcs", rows.Sum(s => s.PCS));
                }
                case "InsertImportStockUnpack":
                    Add(new Stock { Note = arg("Note"), ID_Location = int.Parse(arg("Location")), Code = arg("Code"),
                        PCS = int.Parse(arg("Pcs")), impid = arg("impid"), User = arg("User") });
                    return ReplyOne("cC", 1, "sPcs", Unpacked(arg("Note"), arg("Code")).Sum(s => s.PCS));
                case "FinishPallet":
                {
                    List<Pallet> found = pallets.Where(p => Same(p.PalletID, arg("Pallet"))).ToList();
                    found.ForEach(p => p.Finished = true);
                    return ReplyOne("cC", found.Count);
                }
                case "FinishPallet_DeleteStock":
                    stock.RemoveAll(s => Same(s.PalletID, arg("Pallet")));
                    return ReplyOne("cC", OfPallet(arg("Pallet")).Count);
            }
            return null;
        }

        static void Main(string[] args)
        {
            new WarehouseApi(args[1]).Start(args[0]);
            Console.WriteLine("Warehouse API stand-in listening at " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
