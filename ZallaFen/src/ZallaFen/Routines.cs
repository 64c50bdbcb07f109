using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace ZallaFen
{
    #region SDRoutines
    /// <summary>
    /// Basis-Funktionen für allgemeine Programmier-Probleme, kann statisch verwendet werden.
    /// </summary>
    public class Routines
    {
        #region Generic

        public static void AddReleaseToFormText(System.Windows.Forms.Form frmX)
        {
            try
            {
                System.Version vReleaseNr = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                // Only major, minor and build are shown; the revision is left out, and any failure
                // leaves the title unchanged.
                frmX.Text = frmX.Text + " " + vReleaseNr.Major.ToString() + "." + vReleaseNr.Minor.ToString() + "." + vReleaseNr.Build.ToString();
            }
            catch
            {
            }
        }

        public static string AddSlashToPath(string Path)
        {
            // An empty path stays empty rather than becoming a bare backslash; a null path throws
            // here.
            if (Path.Length == 0) { return Path; }
            if (Path.EndsWith("\\") == true) { return Path; }
            return Path + @"\";
        }

        public static string GetUniqueFilePath(string path)
        {
            string folder = System.IO.Path.GetDirectoryName(path);
            string file = System.IO.Path.GetFileNameWithoutExtension(path);
            string ext = System.IO.Path.GetExtension(path);
            int v = 1;
            // Tries name_1, name_2 and so on until no file exists. The check is made only at call
            // time, so the name can still be taken before it is used.
            while(System.IO.File.Exists(path))
            {
                path = System.IO.Path.Combine(folder, file + "_" + v + ext);
                v++;
            }
            return path;
        }

        public static string GetRelativePath(string basePath, string filePath)
        {
            // Both paths must be absolute. The base path needs a trailing backslash to count as a
            // folder, otherwise its last segment is dropped from the relation.
            Uri pathUri = new Uri(filePath);
            Uri folderUri = new Uri(basePath);
            string value = folderUri.MakeRelativeUri(pathUri).ToString();
            // The result always starts with "//", including when Uri returns a full URI because
            // the paths share no root.
            if (!value.StartsWith("//")) { value = "//" + value; }
            return value;
        }

        public static string AppBaseName()
        {
            string sFullAssName = Assembly.GetExecutingAssembly().FullName;
            // FullName has the form "Name, Version=..., ...", so the text before the first comma
            // is the simple name.
            return sFullAssName.Substring(0, sFullAssName.IndexOf(","));
        }

        /// <summary>
        /// Ermittelt den aktuellen Programm- bzw. Assemblypfad. Kann bei Verwendung von neuen .Net-Funktionen sinnvoll sein.
        /// </summary>
        /// <remarks>Wird bei Verwendung von asp.net, clickonce oder web.client eine Fehlermeldung generiert ist die Sicherheitsstufe zu hoch.</remarks>
        public static string GetAssemblyPathByCodeBase()
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;

            UriBuilder uri = new UriBuilder(codeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        /// <summary>
        /// Ermittelt den aktuellen Assembly-Pfad bei Verwendung eines .dll.
        /// </summary>
        public static string GetExecutingDirectoryByAssemblyLocation()
        {
            return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        public static string AppUrl
        {
            get { return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase); }
        }

        /// <summary>
        /// Diese Funktion fügt zwei Zeichenketten aneinander und fügt ev. vorhandene Trennzeichen dazu.
        /// </summary>
        /// <param name="val1">Vorhandene Daten.</param>
        /// <param name="val2">Hinzuzufügende Daten.</param>
        /// <param name="separator">Zeichenkette die als Trennzeichen hinzugefügt werden soll.</param>
        public static string AppendValue(object val1, object val2, string separator)
        {
            try
            {
                // An empty first value returns the second without a separator. An empty second
                // value still gets the separator appended.
                if ((val1 == null) || (Convert.ToString(val1) == ""))
                {
                    return Convert.ToString(val2);
                }
                else
                {
                    return Convert.ToString(val1) + separator + Convert.ToString(val2);
                }
            }
            catch
            {
                return "";
            }
        }

        public static double ArticleCalcPurchasePrice(double listPrice, float purchaseRebat, double purchasePrice)
        {
            double withRebat;
            // Without a purchase rebate the stored purchase price is returned unchanged. The list
            // price is only used when a rebate is set.
            if (purchaseRebat == 0)
            {
                return purchasePrice;
            }
            else
            {
                withRebat = CalcNetPrice(listPrice, purchaseRebat);
            }
            return withRebat;
        }

        /// <summary>
        /// Berechnet den VK-Preis in Abhängigkeit von einer verfügbaren Zahl berechneter Vorgaben.
        /// </summary>
        /// <remarks>Der Funktion müssen alle verfügbaren Preis- und Aufschlagstabellen als Parameter übergeben werden. Die Standardaufschläge sind als float-Wert, 220 = 2.2 = 220% zu übergeben.
        /// Der Wert des priceFormula wird festgelegt wie im Artikelstamm, 0 bis 9.</remarks>
        public static double ArticleCalcSalesPrice(double listPrice, double purchasePrice, double salesPriceFixed, int priceFormula, float salesPriceMulti1, float salesPriceMulti2, float defaultMulti1, float defaultMulti2)
        {
            // The multipliers are factors, not percents: purchase 10 with defaultMulti1 2.2 gives
            // 22.00. The list price (3) and the fixed price (7) are returned unrounded, and an
            // unknown formula returns 0.
            switch (priceFormula)
            {
                case 0: // Einkaufspreis + Standardaufschlag 1                    
                    return RoundCommercial(DataHandler.CDouble(purchasePrice) * (defaultMulti1), 2);
                case 1: // Einkaufspreis + Kundenprozent 1
                    return RoundCommercial(DataHandler.CDouble(purchasePrice) * DataHandler.CFloat(salesPriceMulti1), 2);
                case 2: // Einkaufspreis + Kundenprozent 2
                    return RoundCommercial(DataHandler.CDouble(purchasePrice) * DataHandler.CFloat(salesPriceMulti2), 2);
                //------------------------------------------
                case 3: // Listenpreis
                    return DataHandler.CDouble(listPrice);
                case 4: // Listenpreis + Standardaufschlag 1
                    return RoundCommercial(DataHandler.CDouble(listPrice) * defaultMulti1, 2);
                case 5: // Listenpreis + Kundenprozent 1
                    return RoundCommercial(DataHandler.CDouble(listPrice) * DataHandler.CFloat(salesPriceMulti1), 2);
                case 6: // Listenpreis + Kundenprozent 2
                    return RoundCommercial(DataHandler.CDouble(listPrice) * DataHandler.CFloat(salesPriceMulti2), 2);
                //------------------------------------------
                case 7: // Fixpreis
                    return DataHandler.CDouble(salesPriceFixed);
                case 8: // Einkaufspreis + Standardaufschlag 2
                    return RoundCommercial(DataHandler.CDouble(purchasePrice) * defaultMulti2, 2);
                case 9: // Listenpreis + Standardaufschlag 2
                    return RoundCommercial(DataHandler.CDouble(listPrice) * defaultMulti2, 2);
                //------------------------------------------
                default: return 0;
            }
        }

        /// <summary>
        /// Diese Funktion ermittelt einen einzelnen Argument-Übergabewert an ein Programm
        /// </summary>
        /// <param name="args">args-Argumente</param>
        /// <param name="paramName">Name des Übergabeobjektes.</param>
        /// <returns>Übergabewert als string</returns>
        public static string ValueFromArgs(string[] args, string paramName)
        {
            string Rueck = "";
            if (args.Length == 0)
            {
                return Rueck;
            }
            for (int i = 0; i < args.Length; i++)
            {
                // The "=" in the prefix keeps "id" from matching "idx=...". Matching ignores case
                // and only the first matching argument is used.
                if (args[i].ToLower().StartsWith(paramName.ToLower() + "="))
                {
                    int iPos = args[i].IndexOf("=");
                    if (iPos > 0)
                    {
                        Rueck = args[i].Substring(iPos + 1).Trim();
                        break;
                    }
                    break;
                }
            }
            return StringUtilities.ReplaceDoubleQuotes(Rueck);
        }

        /// <summary>
        /// Kalkuliert den Gesamtpreis einer Position.
        /// </summary>
        public static double CalcLinePrice(float Quantity, double GrossPrice)
        {
            return DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(GrossPrice));
        }

        /// <summary>
        /// Kalkuliert den Gesamtpreis einer Position bei übergebenen Preiseinheiten.
        /// </summary>
        public static double CalcLinePrice(float Quantity, double GrossPrice, uint PriceUnit)
        {
            // Zero is treated as 1 so the division cannot fail. Quantity 3 at 12.50 per unit of
            // 100 gives 0.375.
            if (PriceUnit == 0)
            {
                PriceUnit = 1;
            }
            // The arithmetic runs in decimal, so only the final conversion back to double can
            // introduce binary rounding.
            return DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(GrossPrice) / PriceUnit);
        }

        public static double CalcPiecePrice(float Quantity, double PurchasePrice, double ListPrice, double SalesPrice, uint PriceUnit,
            double Surcharge, double SalaryPerHour, double Minutes, double AdditionalCosts, float Rebat, float Rebat2, int CalcType, bool DocsShowRebatInPiecePrice)
        {
            double GrossPrice = 0;
            double PosPrice = 0;
            GrossPrice = CalcPosPrice(Quantity, PurchasePrice, ListPrice, SalesPrice, PriceUnit, Surcharge, SalaryPerHour,
                  Minutes, AdditionalCosts, Rebat, Rebat2, CalcType, DocsShowRebatInPiecePrice);
            // The position price already contains the rebate here, so dividing by quantity gives
            // the piece price directly. A zero quantity gives a non-finite double here, while the
            // other branch treats it as 1.
            if (DocsShowRebatInPiecePrice)
            {
                PosPrice = GrossPrice / Quantity;
            }
            else
            {
                // The rebates are taken back out of the position price, so the piece price is
                // shown before the rebate, with price unit 1.
                PosPrice = CalcPiecePrice(Quantity, GrossPrice, Rebat, Rebat2, 1);
            }
            return PosPrice;
        }

        public static double CalcPiecePriceP(float Quantity, double PurchasePrice, double ListPrice, double SalesPrice, uint PriceUnit,
            double SurchargePercent, double SalaryPerHour, double Minutes, double AdditionalCosts, float Rebat, float Rebat2, int CalcType, bool DocsShowRebatInPiecePrice)
        {
            double GrossPrice = 0;
            double PosPrice = 0;
            GrossPrice = CalcPosPriceP(Quantity, PurchasePrice, ListPrice, SalesPrice, PriceUnit, SurchargePercent, SalaryPerHour,
                  Minutes, AdditionalCosts, Rebat, Rebat2, CalcType, DocsShowRebatInPiecePrice);
            if (DocsShowRebatInPiecePrice)
            {
                PosPrice = GrossPrice / Quantity;
            }
            else
            {
                PosPrice = CalcPiecePrice(Quantity, GrossPrice, Rebat, Rebat2, 1);
            }
            return PosPrice;
        }

        public static double CalcPosPrice(float Quantity, double PurchasePrice, double ListPrice, double SalesPrice, uint PriceUnit,
            double Surcharge, double SalaryPerHour, double Minutes, double AdditionalCosts, float Rebat, float Rebat2, int CalcType, bool DocsShowRebatInPiecePrice)
        {
            double GrossPrice = 0;
            if (CalcType == 0)
            {
                // With CalcType 0 a non-zero purchase price takes precedence over the list price,
                // and the absolute surcharge is added per price unit before the quantity is
                // applied.
                if (PurchasePrice != 0)
                {
                    PurchasePrice += Surcharge;
                    if (DocsShowRebatInPiecePrice)
                    {
                        GrossPrice = CalcLinePrice(Quantity, PurchasePrice, PriceUnit); // OK, beide Rabatte nehmen
                    }
                    else
                    {
                        GrossPrice = CalcLinePrice(Quantity, PurchasePrice, Rebat, Rebat2, PriceUnit); // OK, beide Rabatte nehmen
                    }
                }
                else
                {
                    ListPrice += Surcharge;
                    if (DocsShowRebatInPiecePrice)
                    {
                        GrossPrice = CalcLinePrice(Quantity, ListPrice, PriceUnit); // OK, beide Rabatte nehmen
                    }
                    else
                    {
                        GrossPrice = CalcLinePrice(Quantity, ListPrice, Rebat, Rebat2, PriceUnit); // OK, beide Rabatte nehmen
                    }
                }
            }
            else
            {
                // Any CalcType other than 0 prices from the sales price, and Surcharge is not
                // used.
                if (DocsShowRebatInPiecePrice)
                {
                    GrossPrice = CalcLinePrice(Quantity, SalesPrice, PriceUnit); // OK, beide Rabatte nehmen
                }
                else
                {
                    GrossPrice = CalcLinePrice(Quantity, SalesPrice, Rebat, Rebat2, PriceUnit);   // OK, beide Rabatte nehmen
                }
            }
            // Labour is charged once per position (60 per hour for 30 minutes adds 30), while
            // additional costs are charged per piece (5 for quantity 2 adds 10).
            GrossPrice = GrossPrice + SalaryPerHour * Minutes / 60 + AdditionalCosts * Quantity;
            // When rebates are shown in the piece price, the rebate is applied once to the whole
            // sum, including labour and additional costs. Otherwise it was already applied to the
            // material price only, and labour and extras stay unreduced.
            if (DocsShowRebatInPiecePrice)
            {
                GrossPrice += CalcRebat(GrossPrice, Rebat, Rebat2); // OK, beide Rabatte nehmen
            }
            return GrossPrice;
        }

        public static double CalcPosPriceP(float Quantity, double PurchasePrice, double ListPrice, double SalesPrice, uint PriceUnit,
            double SurchargePercent, double SalaryPerHour, double Minutes, double AdditionalCosts, float Rebat, float Rebat2, int CalcType, bool DocsShowRebatInPiecePrice)
        {
            double GrossPrice = 0;
            double SurchargedPrice = 0;
            // Values below 2 count as a factor and values of 2 or more as a percent. Both 1.25 and
            // 25 become 0.25 here, so the marked-up price is 1.25 times the base. Zero and
            // negative values are left as they are.
            if (SurchargePercent > 0)
            {
                if (SurchargePercent < 2)
                {
                    SurchargePercent--;
                }
                else
                {
                    SurchargePercent = SurchargePercent / 100;
                }
            }
            if (CalcType == 0)
            {
                if (PurchasePrice != 0)
                {
                    // The purchase price is marked up when it is set; otherwise the list price is
                    // used. The sales price branch below ignores the surcharge.
                    SurchargedPrice = (PurchasePrice * (1 + SurchargePercent));

                    if (DocsShowRebatInPiecePrice)
                    {
                        GrossPrice = CalcLinePrice(Quantity, SurchargedPrice, PriceUnit); // OK
                    }
                    else
                    {
                        GrossPrice = CalcLinePrice(Quantity, SurchargedPrice, Rebat, Rebat2, PriceUnit); // OK
                    }
                }
                else
                {
                    SurchargedPrice = ListPrice * (1 + SurchargePercent);
                    if (DocsShowRebatInPiecePrice)
                    {
                        GrossPrice = CalcLinePrice(Quantity, SurchargedPrice, PriceUnit); // OK
                    }
                    else
                    {
                        GrossPrice = CalcLinePrice(Quantity, SurchargedPrice, Rebat, Rebat2, PriceUnit); // OK
                    }
                }
            }
            else
            {
                if (DocsShowRebatInPiecePrice)
                {
                    GrossPrice = CalcLinePrice(Quantity, SalesPrice, PriceUnit); // OK
                }
                else
                {
                    GrossPrice = CalcLinePrice(Quantity, SalesPrice, Rebat, Rebat2, PriceUnit); // OK
                }
            }
            // Same labour and extras rule as in CalcPosPrice: the hourly amount is counted once
            // per position and additional costs per piece.
            GrossPrice = GrossPrice + SalaryPerHour * Minutes / 60 + AdditionalCosts * Quantity;
            if (DocsShowRebatInPiecePrice)
            {
                GrossPrice += CalcRebat(GrossPrice, Rebat, Rebat2); // OK
            }
            return GrossPrice;
        }

        /// <summary>
        /// Kalkuliert den Stückpreis in Abhängigkeit des übergebenen Nettopreises bei Preiseinheit 1.
        /// </summary>
        public static double CalcPiecePrice(float Quantity, double NetPrice, uint PriceUnit)
        {
            // A zero quantity is treated as 1, so the result equals the net price times the price
            // unit.
            if (Quantity == 0)
            {
                Quantity = 1;
            }
            // Multiplying by the price unit turns a per-piece figure back into a per-unit figure:
            // 2 pieces at 0.30 net with unit 100 give 15.
            decimal PosPrice = DataHandler.CDecimal(NetPrice) * PriceUnit / DataHandler.CDecimal(Quantity);
            return DataHandler.CDouble(PosPrice);
        }

        /// <summary>
        /// Kalkuliert den Gesamtpreis einer Position bei übergebenen Preiseinheiten und prozentualen Auf- oder Abschlag.
        /// </summary>
        public static double CalcLinePrice(float Quantity, double GrossPrice, float PlusMinusPercent, float PlusMinusPercent2, uint PriceUnit)
        {
            double NetPrice = 0;
            NetPrice = CalcNetPrice(GrossPrice, PlusMinusPercent, PlusMinusPercent2);
            // As in the other overload, a zero price unit counts as 1. The percentages are applied
            // to the unit price before the quantity is applied.
            if (PriceUnit == 0)
            {
                PriceUnit = 1;
            }
            return DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(NetPrice) / PriceUnit);
        }

        /// <summary>
        /// Kalkuliert den Gesamtpreis einer Position bei übergebenen prozentualen Auf- oder Abschlag.
        /// </summary>
        public static double CalcLinePrice(float Quantity, double GrossPrice, float PlusMinusPercent, float PlusMinusPercent2)
        {
            double NetPrice = 0;
            NetPrice = CalcNetPrice(GrossPrice, PlusMinusPercent, PlusMinusPercent2);
            return DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(NetPrice));
        }

        /// <summary>
        /// Kalkuliert den Stückpreis in Abhängigkeit des übergebenen Nettopreises bei übergebenen Preiseinheiten und prozentuellen Auf- oder Abschlag.
        /// </summary>
        public static double CalcPiecePrice(float Quantity, double NetPrice, float PlusMinusPercent, float PlusMinusPercent2, uint PriceUnit)
        {
            if (Quantity == 0)
            {
                Quantity = 1;
            }
            // Reverses CalcLinePrice: the position price is divided by the quantity and then by
            // each percentage factor, and multiplied by the price unit it was divided by.
            float fMinus1 = DataHandler.NegateValue(PlusMinusPercent);
            float fMinus2 = DataHandler.NegateValue(PlusMinusPercent2);
            decimal PosPrice = DataHandler.CDecimal(NetPrice) / DataHandler.CDecimal(Quantity);
            decimal fPosNeg1 = (1 + DataHandler.CDecimal(fMinus1) / 100);
            decimal fPosNeg2 = (1 + DataHandler.CDecimal(fMinus2) / 100);
            // A factor of zero (a -100 percentage) would make the decimal division throw, so 0 is
            // returned instead.
            if (fMinus1 == -100 || fMinus2 == -100)
            {
                return DataHandler.CDouble(0);
            }
            else
            {
                return DataHandler.CDouble(PosPrice / fPosNeg1 /
                    fPosNeg2 * PriceUnit);
            }
        }

        /// <summary>
        /// Kalkuliert den Nettopreis anhand eines oder zwei Rabatten in Abhängigkeit zum übergebenen Bruttopreis.
        /// </summary>
        public static double CalcNetPrice(double GrossPrice, float rebat, float rebat2)
        {
            return GrossPrice + CalcRebat(GrossPrice, rebat, rebat2);
        }

        /// <summary>
        /// Kalkuliert den Nettopreis anhand von einem Rabatt in Abhängigkeit zum übergebenen Bruttopreis.
        /// </summary>
        public static double CalcNetPrice(double GrossPrice, float rebat)
        {
            return GrossPrice + CalcRebat(GrossPrice, rebat, 0);
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Auf- oder Abschlag in Abhängigkeit des übergebenen Preises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Preises</returns>
        public static double CalcPrice(double GrossPrice, float PlusMinusPercent, float PlusMinusPercent2)
        {
            return GrossPrice + CalcDiscountSupplement(GrossPrice, PlusMinusPercent, PlusMinusPercent2);
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Auf- oder Abschlag in Abhängigkeit des übergebenen Bruttopreises.
        /// </summary>
        public static double CalcPrice(double GrossPrice, float PlusMinusPercent)
        {
            return GrossPrice + CalcDiscountSupplement(GrossPrice, PlusMinusPercent, 0);
        }

        public static double CalcTempPosPrice(int CalcNetPlusSurcharge, double PurchasePrice, double PiecePrice, double PriceUnit, double Quantity)
        {
            double PosPrice = 0;
            switch (CalcNetPlusSurcharge)
            {
                case 0: // Bruttopreise
                    // Gross mode prefers the purchase price and falls back to the piece price only
                    // when the purchase price is zero. Net mode below does the reverse.
                    if (PurchasePrice == 0)
                    {
                        // PriceUnit must not be zero here, because the decimal division would
                        // throw. Any CalcNetPlusSurcharge value other than 0 or 1 returns 0.
                        PosPrice = DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(PiecePrice) / DataHandler.CDecimal(PriceUnit));
                    }
                    else
                    {
                        PosPrice = DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(PurchasePrice) / DataHandler.CDecimal(PriceUnit));
                    }
                    break;
                case 1: // Nettopreise
                    if (PiecePrice == 0)
                    {
                        PosPrice = DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(PurchasePrice) / DataHandler.CDecimal(PriceUnit));
                    }
                    else
                    {
                        PosPrice = DataHandler.CDouble(DataHandler.CDecimal(Quantity) * DataHandler.CDecimal(PiecePrice) / DataHandler.CDecimal(PriceUnit));
                    }
                    break;
            }
            return PosPrice;
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Abschlag, der aus zwei Rabatten bestehen kann, in Abhängigkeit des übergebenen Bruttopreises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Bruttopreises</returns>
        public static double CalcRebat(double GrossPrice, float rebat, float rebat2)
        {
            // A zero price returns 0 before any percentage is looked at, so rebates never matter
            // for free items.
            if (GrossPrice == 0)
            {
                return 0;
            }
            float fMinus1 = DataHandler.NegateValue(rebat);
            float fMinus2 = DataHandler.NegateValue(rebat2);

            // With fMinus1 = -10, fMinus2 = -5 and a price of 100, the first step gives -10, the
            // second works on the reduced 90 and gives -4.5, so the result is -14.5. Two rebates
            // compound; they are not added as percentages.
            double NetPrice = DataHandler.CDouble((DataHandler.CDecimal(GrossPrice) * DataHandler.CDecimal(fMinus1) / 100));
            // A zero second value returns the first amount alone, which is the path the
            // single-rebate overload always takes.
            if (fMinus2 == 0)
            {
                return NetPrice;
            }
            double NetPrice2 = GrossPrice + NetPrice;
            double dRueck = DataHandler.CDouble((DataHandler.CDecimal(NetPrice2) * DataHandler.CDecimal(fMinus2) / 100));
            return NetPrice + dRueck;
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Abschlag in Abhängigkeit des übergebenen Bruttopreises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Bruttopreises</returns>
        public static double CalcRebat(double GrossPrice, float rebat)
        {
            return CalcRebat(GrossPrice, rebat, 0);
        }

        /// <summary>
        /// Kalkuliert den Grundpreis des prozentuellen Auf- oder Abschlags in Abhängigkeit des übergebenen Preises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Preises</returns>
        public static double CalcBasePrice(double grossPrice, float rebat, float rebat2)
        {
            double dRueck;
            // A zero price returns 0 without dividing.
            if (grossPrice == 0)
            {
                return 0;
            }
            float fMinus1 = DataHandler.NegateValue(rebat);
            float fMinus2 = DataHandler.NegateValue(rebat2);
            // Reverses one percentage step: with a rebate of 10 (fMinus1 = -10) a price of 90 gives
            // 100 * 90 / 90 = 100. A second step, when present, is applied to that result in the
            // same way.
            dRueck = DataHandler.CDouble((100 * DataHandler.CDecimal(grossPrice) / (100 + DataHandler.CDecimal(fMinus1))));
            if (fMinus2 == 0)
            {
                return dRueck;
            }
            return DataHandler.CDouble((100 * DataHandler.CDecimal(dRueck) / (100 + DataHandler.CDecimal(fMinus2))));
        }

        /// <summary>
        /// Kalkuliert den Grundpreis des prozentuellen Auf- oder Abschlags in Abhängigkeit des übergebenen Preises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Preises</returns>
        public static double CalcBasePrice(double grossPrice, float rebat)
        {
            return CalcBasePrice(grossPrice,rebat, 0);
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Auf- oder Abschlag, der aus zwei Rabatten bestehen kann, in Abhängigkeit des übergebenen Preises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Preises</returns>
        public static double CalcDiscountSupplement(double netPrice, float PlusMinusPercent, float PlusMinusPercent2)
        {
            // The second percentage applies to the price with the first amount, as the rebates do
            // in CalcRebat. For 200 with 10 and 50 the first step gives 20 and the result is
            // 20 + 110 = 130.
            double dRueck = DataHandler.CDouble((DataHandler.CDecimal(netPrice) * DataHandler.CDecimal(PlusMinusPercent)) / 100);
            // With a zero second percentage the single amount from the first one is returned.
            if (PlusMinusPercent2 == 0)
            {
                return dRueck;
            }
            return DataHandler.CDouble(DataHandler.CDecimal(dRueck) + (DataHandler.CDecimal(netPrice + dRueck) * DataHandler.CDecimal(PlusMinusPercent2)) / 100);
        }

        /// <summary>
        /// Kalkuliert den prozentuellen Auf- oder Abschlag in Abhängigkeit des Bruttopreises.
        /// </summary>
        /// <returns>Berechneten Wert in Abhängigkeit des Bruttopreises</returns>
        public static double CalcDiscountSupplement(double netPrice, float PlusMinusPercent)
        {
            return CalcDiscountSupplement(netPrice, PlusMinusPercent, 0);
        }

        /// <summary>
        /// Wandelt einen double-Wert umgekehrt in Abhängigkeit des übergebenen Umrechnungsfaktors um: erst teilen, dann runden.
        /// </summary>
        public static double ConvertCurrency(double val, float divisor)
        {
            if (divisor == 0)
            {
                divisor = 1;
            }
            // A zero divisor counts as 1, so the value is only rounded. 100 / 1.1 gives 90.91.
            return RoundCommercial((val / divisor), 2);
        }

        public static double ConvertCurrency(double val, float divisor, int digits)
        {
            if (divisor == 0)
            {
                divisor = 1;
            }
            return RoundCommercial((val / divisor), digits);
        }

        /// <summary>
        /// Rundet einen double-Wert nach mathematischen Regeln auf.
        /// </summary>
        public static double RoundCommercial(double Value, ushort Decimals)
        {
            // The ushort and int overloads behave the same; negative decimals round to tens,
            // hundreds and so on.
            return RoundCommercial(Value, (int)Decimals);
        }

        /// <summary>
        /// Rundet einen double-Wert nach mathematischen Regeln auf.
        /// </summary>
        public static double RoundCommercial(double Value, int Decimals)
        {
            try
            {
                // Rounds halves away from zero by working on the absolute value. 2.345 to 2 places
                // becomes 2.35 and -2.345 becomes -2.35, subject to how the double stores the
                // digits.
                int iSign = Math.Sign(Value);
                Value = Math.Abs(Value);
                double Factor = Math.Pow(10.0, Decimals);
                Value = Value * Factor;
                Value = Value + 0.5;
                double dRueck = iSign * Math.Floor(Value) / Factor;
                return dRueck;
            }
            catch
            {
                return Value;
            }
        }

        /// <summary>
        /// Rundet kaufmännisch einen Wert auf volle oder halbe Zahlen bzw. auf 5-Cent-Beträge je nach Anzahl der Dezimalstellen.
        /// </summary>
        public static double RoundFullHalf(double val, int decimals)
        {
            // A negative int becomes a large ushort here and so ends up on the 0.05 step.
            return RoundFullHalf(val, (ushort)decimals);
        }

        public static double RoundFullHalf(double val, ushort decimals)
        {
            double diffVal = val;
            try
            {
                double scalingFactor;
                // Any decimals value of 2 or more uses the 0.05 step; there is no finer step.
                switch (decimals)
                {
                    case 0:
                        scalingFactor = 1;
                        break;
                    case 1:
                        scalingFactor = 0.5;
                        break;
                    default:
                        scalingFactor = 0.05;
                        break;
                }
                // Always rounds up to the next step, 1, 0.5 or 0.05. The 0.001 subtracted first
                // keeps exact multiples unchanged: 1.23 becomes 1.25 and 1.25 stays 1.25; with one
                // decimal 3.2 becomes 3.5.
                double floorVal = Math.Floor((val - 0.001) / scalingFactor);
                diffVal = scalingFactor * (1 + floorVal);
            }
            catch
            {
                //nicht elegant aber die Fehlerbehandlung hier zerstört nur die Funktion
                //und bei der Vielzahl von Parametern ist eine vollständige Ausnahmebehandlung
                //nicht lange einzuschätzen.
            }
            return diffVal;
        }
            
        /// <summary>
        /// Wandelt ein Object in eine Zahl um.
        /// </summary>
        public static object CNum(object vVal)
        {
            try
            {
                // On failure a boxed int 0 is returned, while success gives a boxed double, so
                // callers that unbox must allow for both types.
                return Convert.ToDouble(vVal);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Öffnet Datei oder Verzeichnis mit dem zugeordneten Programm. Mono reicht Dokumente und
        /// Verzeichnisse nicht an xdg-open weiter, daher wird es dort selbst aufgerufen, mit "/"
        /// als Trennzeichen.
        /// </summary>
        public static void OpenWithShell(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            }
            else
            {
                System.Diagnostics.Process.Start(path);
            }
        }

        public static bool FileDelete(string path)
        {
            try
            {
                FileInfo fi = new FileInfo(path);
                fi.Delete();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Makiert File als versteckt.
        /// </summary>
        public static void FileHidden(String path, bool bHidden)
        {
            if (bHidden)
            {
                File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
            }
            else
            {
                FileAttributes attributes = File.GetAttributes(path);
                if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    attributes = attributes & ~FileAttributes.Hidden;
                    File.SetAttributes(path, attributes);
                }
            }
        }

        /// <summary>
        /// Ermittelt, ob ein File geöffnet ist, weil es bereits von einem anderen Programm benutzt wird.
        /// </summary>
        public static bool IsFileOpened(String path)
        {
            FileStream Stream = null;
            bool Rueck = false;
            try
            {
                // Any failure counts as opened, including a missing file or lacking rights. The
                // default for FileMode.Open is read/write access with no sharing.
                Stream = File.Open(path, FileMode.Open);
                Rueck = false;
            }
            catch
            {
                return true;
            }
            finally
            {
                if (Stream != null)
                {
                    Stream.Close();
                }
            }
            return Rueck;
        }

        /// <summary>
        /// Stellt fest ob die durch den lokalen Pfad angegebene Datei schreibgeschützt ist.
        /// </summary>
        public static bool IsFileLocked(string sPath)
        {
            FileStream Stream = null;
            bool Rueck = false;
            try
            {
                FileInfo fileInfo = new FileInfo(sPath);
                // A missing file counts as not locked. Only IOException is turned into true; other
                // exceptions reach the caller.
                if (!fileInfo.Exists)
                {
                    return false;
                }
                // Opening with FileShare.None fails while any other handle is open, which is what
                // signals the lock.
                Stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                if (!Stream.CanWrite)
                {
                    Rueck = true;
                }
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (Stream != null)
                {
                    Stream.Close();
                }
            }
            return Rueck;
        }

        public static System.Drawing.Image LoadImageFromFile(string sPath)
        {
            System.Drawing.Image imgRueck = null;
            try
            {
                //Image offnen
                byte[] buff = File.ReadAllBytes(sPath);
                // The image is read from a memory copy so the file stays unlocked. The stream is
                // left open because the image reads from it for as long as it is used.
                MemoryStream stream = new MemoryStream(buff);
                imgRueck = System.Drawing.Image.FromStream(stream);
            }
            catch
            {
            }
            return imgRueck;
        }

        /// <summary>
        /// Ermittelt, ob eine Datei ein Programm ist. Also eine der folgenden Endungenhat: exe,vbs,bat.
        /// </summary>
        /// <returns>Ist eine Datei ein Programm gibt die Funktion true zurück.</returns>
        public static bool IsExecutableFile(string fileName)
        {
            try
            {
                string sExtension = FileExtension(fileName).ToLower();
                string[] saExecutables = { "exe", "vbs", "bat" };
                for (int i = 0; i < saExecutables.Length; i++)
                {
                    if (sExtension == saExecutables[i])
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string FileExtension(string path)
        {
            try
            {
                FileInfo fi = new FileInfo(path);
                if (fi.Extension.StartsWith("."))
                {
                    return fi.Extension.Substring(1);
                }
                return fi.Extension;
            }
            catch
            {
                return "";
            }

        }
        public static string FilePath(string path)
        {
            try
            {
                FileInfo fi = new FileInfo(path);
                return fi.DirectoryName;
            }
            catch
            {
                return "";
            }
        }
        public static string FileDrive(string path)
        {
            try
            {
                // Returns only the first character, which is the drive letter for a path such as
                // C:\.
                return path.Substring(0, 1);
            }
            catch
            {
                return "";
            }

        }

        public static string FileName(string path, bool useExtension = false)
        {
            try
            {
                FileInfo fi = new FileInfo(path);
                if (useExtension)
                {
                    return fi.Name;
                }
                else
                {
                    // Removes ".ext" wherever it appears in the name, not only at the end.
                    return fi.Name.Replace("." + FileExtension(path), "");
                }
            }
            catch
            {
                return "";
            }
        }

        public static string FileVersioning(string path)
        {
            try
            {
                string fileExt = FileExtension(path);
                // The extension and its dot are cut off so the time stamp goes in front of them:
                // name_yyyy_MM_dd_HHmmss.ext, with the time digits run together. A name without
                // extension gets neither.
                string sDotExt = fileExt == "" ? "" : "." + fileExt;
                path = path.Substring(0, path.Length - sDotExt.Length);

                // hinter Dateinamen kommt ein _ + Year_Month_Day_Hour_Minute_Second
                DateTime dtNow = DateTime.Now;
                path = path + "_" + dtNow.Year.ToString() + "_" + dtNow.Month.ToString("00") + "_" + dtNow.Day.ToString("00") + "_" +
                    dtNow.Hour.ToString("00") + dtNow.Minute.ToString("00") + dtNow.Second.ToString("00") + sDotExt;

                return path;
            }
            catch
            {
                return path;
            }
        }

        public static bool IsOlderVersion(Version version1, Version version2)
        {
            bool isOlderVersion = false;
            // Compares field by field and is true only when strictly older; equal versions give
            // false. Undefined build or revision fields are -1 in System.Version, so 1.0 counts as
            // older than 1.0.0.
            if (version1.Major < version2.Major)
            {
                isOlderVersion = true;
            }
            else if (version1.Major == version2.Major)
            {
                if (version1.Minor < version2.Minor)
                {
                    isOlderVersion = true;
                }
                else if (version1.Minor == version2.Minor)
                {
                    if (version1.Build < version2.Build)
                    {
                        isOlderVersion = true;
                    }
                    else if (version1.Build == version2.Build && version1.Revision < version2.Revision)
                    {
                        isOlderVersion = true;
                    }
                }
            }
            return isOlderVersion;
        }

        public static string[] ParseCSV(string text)
        {
            // A field is either a double-quoted run, a single-quoted run or anything up to the
            // next semicolon, so semicolons inside quotes stay in the field.
            Regex matcher = new Regex("^([\"][^\"]*[\"]|['][^']*[']|[^;]*)");
            char[] trimmers = new char[] { ' ', '"' };
            StringBuilder s = new StringBuilder(text);
            List<string> columns = new List<string>();
            while (s.Length > 0)
            {
                Match match = matcher.Match(s.ToString());
                if (!match.Success) { throw new Exception("Failed to parse line"); }
                s.Remove(0, match.Length);
                // Only spaces and double quotes are trimmed; single quotes around a field remain.
                columns.Add(match.Value.Trim(trimmers));
                // "a;;b" yields three fields with an empty middle one, but a trailing semicolon
                // adds no empty last field, because the loop ends when nothing is left.
                if (s.Length > 0)
                {
                    // Text after a closing quote that is not a semicolon makes the line fail, as
                    // in "a"b.
                    if (s[0] != ';') { throw new Exception("Failed to parse line"); }
                    s.Remove(0, 1);
                }
            }
            return columns.ToArray();
        }

        /// <summary>
        /// Generiert aus einer vorhandenen Datatable ein TXT-Dokument.
        /// </summary>
        public static void ExportToTXT(string fileName, DataTable dt)
        {
            ExportToTXT(fileName, dt, ";");
        }

        /// <summary>
        /// Generiert aus einer vorhandenen Datatable ein TXT-Dokument.
        /// </summary>
        public static void ExportToTXT(string fileName, DataTable dt, string seperator)
        {
            ExportToCSV(fileName, dt, seperator);
        }

        /// <summary>
        /// Generiert aus einer vorhandenen Datatable ein CSV-Dokument.
        /// </summary>
        public static void ExportToCSV(string fileName, DataTable dt)
        {
            ExportToCSV(fileName, dt, ";");
        }

        /// <summary>
        /// Generiert aus einer vorhandenen Datatable ein CSV-Dokument.
        /// </summary>
        public static void ExportToCSV(string fileName, DataTable dt, string seperator)
        {

            // Encoding.Default writes in the machine's ANSI code page, not UTF-8.
            StreamWriter fs = new StreamWriter(fileName, false, Encoding.Default);
            StringBuilder output = new StringBuilder();
            int cnt = 0;
            int num_rows = dt.Rows.Count;
            int num_cols = dt.Columns.Count;

            int i;
            string headerText;
            for (i = 0; i < num_cols; i++)
            {
                headerText = dt.Columns[i].ColumnName;
                // The header ID is renamed only for the first column and only when the extension
                // is exactly lower-case csv; the TXT export and ".CSV" keep the name.
                if ((Routines.FileExtension(fileName) == "csv") && (i == 0))
                {
                    if (headerText == "ID")
                    {
                        headerText = "EntryID";
                    }
                }
                output.Append(headerText);
                if (i < num_cols - 1)
                {
                    output.Append(seperator);
                }
            }
            fs.WriteLine(output);

            ProgressForm frmProgress = null;
            foreach (DataRow oRow in dt.Rows)
            {
                // The progress window is created on the first data row and only when there are
                // more than 200 rows, so small exports show no window.
                if (cnt == 0 && num_rows > 200) //Progress bar nur bei vielen Datensätzen anzeigen
                {
                    frmProgress = new ProgressForm("Exportiere Daten...", "", num_rows, 9);
                    frmProgress.Show();
                }
                output = new StringBuilder();
                for (i = 0; i < num_cols; i++)
                {
                    if (!Convert.IsDBNull(oRow[i]))
                    {
                        bool bIsNumeric = false;
                        // Numeric values with a leading zero are written as ="0123" so a
                        // spreadsheet keeps the zeros as text. Date columns are excluded.
                        if (oRow[i].ToString().StartsWith("0") && dt.Columns[i].DataType != typeof(System.DateTime) && DataHandler.IsNumeric(oRow[i].ToString()))
                        {
                            bIsNumeric = true;
                        }
                        if (bIsNumeric)
                        {
                            output.Append("=\"" + oRow[i] + "\"");
                        }
                        else
                        {
                            // Line breaks are flattened to spaces and values are cut at 1024
                            // characters so each row stays on one line. A value holding the
                            // separator is quoted, its quotes doubled, so it stays one field.
                            string sValue = StringUtilities.Truncate(oRow[i].ToString().Replace(Environment.NewLine, " "), 1024);
                            output.Append(sValue.Contains(seperator) ? "\"" + sValue.Replace("\"", "\"\"") + "\"" : sValue);
                        }
                    }
                    if (i < num_cols - 1) output.Append(seperator);
                }
                fs.WriteLine(output);
                cnt++;
                if (frmProgress != null)
                {
                    frmProgress.StepAndStatus("Zeile " + cnt.ToString() + " von " + num_rows.ToString());
                }
            }
            if (frmProgress != null) { frmProgress.CloseAndDispose(); };
            fs.Close();
        }

        /// <summary>
        /// Entfernt Einstellungen und Design, die der Thunderbird nicht versteht, aus einer HTML-Mail.
        /// </summary>
        public static string PrepareHTMLForThunderbird(string HtmlInput)
        {
            string sRueck = HtmlInput;
            try
            {
                //Head entfernen
                int iPos1 = HtmlInput.IndexOf("</head>");
                if (iPos1 > 0)
                {
                    // The 9 skips the 7 characters of "</head>" plus a two-character line break
                    // after it. A tag at index 0 is not found by the > 0 test.
                    sRueck = HtmlInput.Substring(iPos1 + 9, HtmlInput.Length - (iPos1 + 9));
                }
                int iPos3 = sRueck.IndexOf("</html>");
                if (iPos3 > 0)
                {
                    // An opening tag is added only when a closing html tag exists but the opening
                    // one was cut away with the head.
                    int iPos4 = sRueck.IndexOf("<html>");
                    if (iPos4 == -1)
                    {
                        sRueck = "<html>" + System.Environment.NewLine + sRueck;
                    }
                }

            }
            catch
            {
                return HtmlInput;
            }
            return sRueck;
        }

        /// <summary>
        /// Modifiziert das Mail-Body entsprechend den Inline-Parameter.
        /// </summary>
        public static string PrepareHTMLForEmail(string HtmlInput)
        {
            string sRueck = HtmlInput;
            try
            {
                sRueck = sRueck.Replace("<title></title>", "<title>ZenlaVik Mail</title>");
                sRueck = sRueck.Replace("<?xml version=\"1.0\" ?>" + Environment.NewLine, "");

                //<meta ... >
                int iPos1 = sRueck.IndexOf("<meta content");
                if (iPos1 >= 0)
                {
                    //<meta content... = weiter suchen nach />
                    int iPos2 = sRueck.IndexOf("/>", iPos1) + 2;

                    //<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
                    sRueck = StringUtilities.ReplaceAt(sRueck, iPos1, iPos2 - iPos1, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
                }

                //<img src="file:///D:\COmpany1/Images/signature.jpg" />
                int nImage = 1;
                while (sRueck.IndexOf("img src=\"file:///") > 0)
                {
                    int iPos3 = sRueck.IndexOf("img src=\"file:///");
                    int iPos4 = sRueck.Substring(iPos3 + 17, sRueck.Length - (iPos3 + 17)).IndexOf("\"");
                    string sFilename = sRueck.Substring(iPos3 + 17, iPos4);
                    // %20 is decoded only to read the extension; the replaced text uses the
                    // encoded name.
                    string sPure = sFilename.Replace("%20", " ");
                    string sCID = "cid:image" + nImage.ToString() + "." + FileExtension(sPure);
                    // Replace swaps every occurrence of the same path, so a repeated image gets
                    // one content id and the loop ends once no local file source remains.
                    sRueck = sRueck.Replace("file:///" + sFilename, sCID);
                    nImage++;
                }
            }
            catch
            {
                return HtmlInput;
            }
            return sRueck;
        }

        /// <summary>
        /// Ersetzt modifizierte Ersetzungen der Mail durch Standard-HTML-Parameter für die Übergabe in den TX-Textcontrol.
        /// </summary>
        public static string PrepareEmailForTXTextcontrol(string HtmlInput, List<ParamString> InlineAttachments)
        {
            string sRueck = HtmlInput;
            try
            {
                foreach (ParamString i in InlineAttachments)
                {
                    string OldValue = "src=\"cid:" + i.GetValue("ContentId").ToString();
                    // Reverses PrepareHTMLForEmail: content ids point back to local file URLs,
                    // with spaces encoded and backslashes turned into forward slashes.
                    string NewValue = "src=\"file:///" + i.GetValue("Path").ToString().Replace(" ", "%20").Replace(@"\", @"/");
                    sRueck = sRueck.Replace(OldValue, NewValue);
                }
            }
            catch
            {
                return HtmlInput;
            }
            return sRueck;
        }

        public static List<string> GetInlineAttachments(string HtmlInput)
        {
            List<string> lstRueck = new List<string>();
            try
            {
                string sWorkCopy = HtmlInput;
                while (sWorkCopy.IndexOf("src=\"cid:") > 0)
                {
                    int iPos2 = sWorkCopy.IndexOf("src=\"cid:");
                    int iPos3 = sWorkCopy.IndexOf("\"", iPos2 + 9);
                    string ContentId = sWorkCopy.Substring(iPos2 + 9, iPos3 - (iPos2 + 9));
                    lstRueck.Add(ContentId);

                    // Each found reference is overwritten in the working copy so the loop moves
                    // on; a content id used twice is listed once. A match at index 0 is not found.
                    sWorkCopy = sWorkCopy.Replace("src=\"cid:" + ContentId, "abgeholt");
                }
            }
            catch
            {
                return lstRueck;
            }
            return lstRueck;
        }

        /// <summary>
        /// Erzeugt ein HTML-File auf der Festplatte
        /// </summary>
        public static bool GenerateHTMLFile(string HtmlInput, string Path)
        {
            try
            {
                StreamWriter sw = new StreamWriter(Path, false, Encoding.Default);
                sw.Write(HtmlInput);
                sw.Flush();
                sw.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Konvertiert einen RTF-Text in Text.
        /// </summary>
        public static string ConvertRTFToPlainText(string sRTFText)
        {
            try
            {
                string sRueck = "";
                using (RichTextBox _documentServer = new RichTextBox())
                {
                    _documentServer.Rtf = sRTFText;
                    sRueck = _documentServer.Text;
                }
                return sRueck;
            }
            catch
            {
                return sRTFText;
            }
        }

        /// <summary>
        /// Konvertiert einen Text in einen RTF-Text.
        /// </summary>
        public static string ConvertPlainTextToRTF(string sPlainText)
        {
            string sRueck = "";
            using (RichTextBox _documentServer = new RichTextBox())
            {
                _documentServer.Text = sPlainText;
                sRueck = _documentServer.Rtf;
            }
            return sRueck;
        }

        /// <summary>
        /// Ermittelt, ob eine Mail eine HTML-Mail ist.
        /// </summary>
        /// <returns>True, wenn die Mail ein HTML-Body besitzt.</returns>
        public static bool IsHtmlMail(string body)
        {
            try
            {
                // Only a closing html or div tag after the first character counts; the body is not
                // otherwise parsed.
                if (body.ToLower().IndexOf("</html>") > 0 || body.ToLower().IndexOf("</div>") > 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Ermittelt ob eine Mail im RTF-Format ist.
        /// </summary>
        /// <returns>True, wenn es sich um ein RTF-Dokument handelt.</returns>
        public static bool IsRTFMail(string body)
        {
            try
            {
                if (body.ToLower().StartsWith("{\\rtf1\\"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Entfernt den Kopf-Tag aus einem HTML-Text.
        /// </summary>
        public static string RemoveHeadTagFromHtml(string body)
        {
            string sRueck = body;
            int iPos1 = body.IndexOf("<head>");
            if (iPos1 > 0)
            {
                // The closing head tag must be present once an opening one is found, otherwise the
                // removal length is wrong and the call throws.
                int iPos2 = body.IndexOf("</head>");
                sRueck = body.Remove(iPos1, iPos2 + 7 - iPos1);
            }
            return sRueck;
        }

        /// <summary>
        /// Ersetzt defekte Sonderzeichen bei Ausgabe von Daten über den TX.
        /// </summary>
        public static string ReplaceAllSpecialChars(string sText)
        {
            // These symbols are replaced by ASCII forms; the ohm sign is dropped without
            // replacement.
            string sRueck = sText.Replace("≥", ">=").Replace("≤", "<=")
                .Replace("↔", "<->").Replace("→", "->")
                .Replace("Ω", "").Replace("¼", "1/4")
                .Replace("½", "1/2").Replace("¾", "3/4")
                .Replace("±", "+-").Replace("≠","<>")
                ;
            return sRueck;
        }

        /// <summary>
        /// Entfernt definierte Sonderzeichen, die bei Dateiversand zu Problemen führen.
        /// </summary>
        public static string PrepareForXML(string sText)
        {
            string sRueck = sText.Replace("/", "").Replace(@"\", "")
                .Replace(@"*", "").Replace("#", "")
                .Replace(" ", "");
            return StringUtilities.ReplaceDoubleQuotes(sRueck);
        }

        public static int Crossfoot(string s)
        {
            int iRueck = 0;
            try
            {
                for (int n = 0; n < s.Length; n++)
                {
                    // Adds character codes, not digit values: "12" gives 49 + 50 = 99.
                    char iChar = Convert.ToChar(s.Substring(n, 1));
                    iRueck += iChar;
                }
            }
            catch
            {
            }
            return iRueck;
        }

        /// <summary>
        /// Bildet die Quersumme einer Zahl.
        /// </summary>
        public static int Crossfoot(int digits)
        {
            int iRueck = 0;
            try
            {
                for (int n = 0; n < digits.ToString().Length; n++)
                {
                    // 1234 gives 10. A negative number fails on the minus sign and returns 0.
                    iRueck += Convert.ToInt32(digits.ToString().Substring(n, 1));
                }
            }
            catch
            {
            }
            return iRueck;
        }

        /// <summary>
        /// Filterbares Fensters zum Ermitteln einer Dokumentendatei.
        /// </summary>
        public static string FileOpenDialog(string FilterBed)
        {
            try
            {
                string result;
                using (OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    FileName = "",
                    Filter = FilterBed.ToString()
                })
                {
                    // A cancelled dialog leaves FileName as it was, so the result is empty.
                    openFileDialog.ShowDialog();
                    result = openFileDialog.FileName.ToString();
                }
                return result;
            }
            catch (Exception e)
            {
                SDMessageBox.Show(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Filterbares Fensters zum Ermitteln eines Speicherfiles.
        /// </summary>
        public static string FileSaveDialog(string FilterBed)
        {
            return FileSaveDialog(FilterBed, "");
        }

        /// <summary>
        /// Filterbares Fenster zum Ermitteln einer Speicherdatei, gibt den den Vorschlag des Dateinamens zurück.
        /// </summary>
        public static string FileSaveDialog(string FilterBed, string DefaultFilename)
        {
            try
            {
                string result;
                using (SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    FileName = DefaultFilename,
                    Filter = FilterBed.ToString()
                })
                {
                    // A cancelled dialog gives an empty name, not the suggested one.
                    result = saveFileDialog.ShowDialog() == DialogResult.OK ? saveFileDialog.FileName.ToString() : "";
                }
                return result;
            }
            catch (Exception e)
            {
                SDMessageBox.Show(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Führt ein SQL-String aus.
        /// </summary>
        public static void ExecuteSQL(string SQLText, System.Data.IDbConnection ConnectionTemp)
        {
            using (System.Data.IDbCommand oCommand = ConnectionTemp.CreateCommand())
            {
                oCommand.CommandText = SQLText;
                oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Passt die Zeilentrennzeichen der Arbeitsbeschreibung an.
        /// </summary>
        /// <param name="Orginal">Einzulesende Datei und Ausgabe-Datensatz.</param>
        /// <param name="Import">True=Import, False=Export</param>
        public static void ReplaceWorkingDescription(ref ParamString Orginal, bool Import)
        {
            //z.B. Arbeitsfelder
            //d.h. die Trennzeichen anpassen
            string OrgText = Orginal.GetValue("WorkingDescription").ToString();
            string NewText = "";
            // Stored text uses "#!#" in place of CRLF. Export converts only CRLF pairs, so lone
            // line feeds stay as they are.
            string sOldWert = "#!#";
            string sNewWert = "\r\n";
            if (Import)
            {
                NewText = (OrgText).Replace(sOldWert, sNewWert);
            }
            else
            {
                NewText = (OrgText).Replace(sNewWert, sOldWert);
            }
            Orginal.SetValue("WorkingDescription", NewText);
        }

        /// <summary>
        /// Extrahiert Werte aus den neuen Detailinformationen.
        /// </summary>
        public static string GetWorkPosData(string descriptionLine2, string fieldName)
        {
            string sRueck = "";
            try
            {
                string[] val ;
                val = (descriptionLine2.Split(System.Convert.ToChar("/")));
                // Exactly three slash-separated parts are expected, employee/wage type/workday;
                // any other count returns an empty string.
                if (val.Length == 3)
                {
                    switch (fieldName)
                    {
                        case "IdEmployee":
                            sRueck = val[0];
                            break;
                        case "IdWageType":
                            sRueck = val[1];
                            break;
                        case "Workday":
                            sRueck = DataHandler.CString(val[2]);
                            break;
                    }
                }
            }
            catch
            {
            }
            return sRueck;
        }

        #endregion
    }
    #endregion
}
