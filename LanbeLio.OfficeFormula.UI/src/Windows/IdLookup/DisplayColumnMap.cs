/*
 * Builds the WPF GridView columns for an ID lookup results list, choosing which columns appear
 * from an integer search or filter type. Two enums name column slots, and each member's integer
 * value is an index into one of two matching arrays of column factories. Two dictionaries map each
 * type code to an ordered array of those enum values. GetVisibleColumns and
 * GetTransactionResultsColumns both go through GetColumnsImpl, which looks up the code, falls back
 * to a default code when the code is absent, and runs the factory at each listed index. Each
 * factory builds a fresh column and binding every time it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    public static class DisplayColumnMap
    {
        #region Constants & Enums
        /// <summary>
        /// Each member's integer value is its index into s_Columns, so the order of members here
        /// must match the order of entries in s_Columns. Inserting or reordering one without the
        /// other shows the wrong column: for example, Ident is 5, and s_Columns[5] is the
        /// Identifier column.
        /// </summary>
        enum DisplayColumn 
        {
            Name,
            SectorType,
            Exchange,
            Ticker,
            PortfolioId,
            Ident,
            Template,
            LastPEO,
            CompCount,
            CreatedBy,
            /// <summary>
            /// PriceWeight is index 10, the only slot built by MakeWeightTypeColumn rather than
            /// MakeColumn.
            /// </summary>
            PriceWeight,
            LastUpdated
        };

        /// <summary>
        /// As with DisplayColumn, these values are indices into s_TransactionColumns; for example,
        /// Size is 6, which picks the TransactionSize column.
        /// </summary>
        enum TransactionDisplayColumn
        {
            Name,
            BuyerInvestor,
            AnnouncedDate,
            PrimaryFeature,
            TransactionType,
            Sellers,
            Size,
            SecuritiesOffered
        };
        #endregion

        #region Private Data
        /// <summary>
        /// Maps a search type code to the columns shown, in display order. Code 2 is the fallback
        /// that GetVisibleColumns uses for any unlisted code, so it must stay in this map. Codes 5,
        /// 9, 23 and 25 share the same three columns.
        /// </summary>
        private static readonly Dictionary<int, DisplayColumn[]> s_VisibleColumnMap = new Dictionary<int, DisplayColumn[]>()
        {
            {
                2,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Exchange,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident,
                    DisplayColumn.Template,
                    DisplayColumn.LastPEO
                }
            },
            {
                10,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.SectorType,
                    DisplayColumn.Ident,
                    DisplayColumn.CompCount
                }
            },
            {
                5,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                23,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                9,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                16,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Exchange,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                19,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident,
                    DisplayColumn.CreatedBy,
                    DisplayColumn.PriceWeight,
                    DisplayColumn.LastUpdated
                }
            },
            {
                6,
                new [] 
                {
                    DisplayColumn.Name,
                    DisplayColumn.Exchange,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                25,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.Ticker,
                    DisplayColumn.Ident
                }
            },
            {
                33,
                new []
                {
                    DisplayColumn.Name,
                    DisplayColumn.PortfolioId,
                    DisplayColumn.Ident,
                    DisplayColumn.CreatedBy,
                    DisplayColumn.LastUpdated
                }
            }
        };

        /// <summary>
        /// Maps a transaction filter type code to its columns, in display order. Code 4 is the
        /// fallback for unlisted codes and must stay present. Codes 4 and 1 list the same six
        /// columns.
        /// </summary>
        private static readonly Dictionary<int, TransactionDisplayColumn[]> s_TransactionVisibleColumnMap = new Dictionary<int, TransactionDisplayColumn[]>()
        {
            {
                4,
                new []
                {
                    TransactionDisplayColumn.Name,
                    TransactionDisplayColumn.BuyerInvestor,
                    TransactionDisplayColumn.AnnouncedDate,
                    TransactionDisplayColumn.TransactionType,
                    TransactionDisplayColumn.Size,
                    TransactionDisplayColumn.Sellers
                }
            },
            {
                1,
                new []
                {
                    TransactionDisplayColumn.Name,
                    TransactionDisplayColumn.BuyerInvestor,
                    TransactionDisplayColumn.AnnouncedDate,
                    TransactionDisplayColumn.TransactionType,
                    TransactionDisplayColumn.Size,
                    TransactionDisplayColumn.Sellers
                }
            },
            {
                2,
                new []
                {
                    TransactionDisplayColumn.Name,
                    TransactionDisplayColumn.AnnouncedDate,
                    TransactionDisplayColumn.PrimaryFeature,
                    TransactionDisplayColumn.Size,
                    TransactionDisplayColumn.SecuritiesOffered
                }
            }
        };
        #endregion

        /// <summary>
        /// Turns the numeric WeightType value into text for the price weighting column: 0 gives
        /// "Unweighted (Equal)", 1 gives "Weighted", and null or any other integer gives null.
        /// </summary>
        private class WeightTypeConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // "as int?" yields the integer when value is a boxed int. The null check on value
                // comes first, so null input returns null without reading typedValue.
                var typedValue = value as int?;
                return value == null
                    ? null
                    : typedValue.Value == 0
                        ? "Unweighted (Equal)"
                        : typedValue.Value == 1 ? "Weighted" : null;
            }

            /// <summary>
            /// The converter is only used in OneWay bindings, so WPF does not call this method to
            /// push edits back to the source.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        #region Columns
        /// <summary>
        /// Shorthand for a column that sorts by the same property it displays and applies no string
        /// format.
        /// </summary>
        private static Func<GridViewColumn> MakeColumn(string property, string header, double width)
        {
            return MakeColumn(property, property, header, width, null);
        }

        /// <summary>
        /// Returns a factory instead of a column, so that every call produces a new GridViewColumn
        /// and Binding rather than one instance shared between lists.
        /// </summary>
        private static Func<GridViewColumn> MakeColumn(string property, string sortProperty, string header, double width, string formatStr)
        {
            return () =>
            { 
                // FallbackValue "-" is shown when the path cannot be resolved on an item, such as
                // a result object that lacks the property. StringFormat is applied only when
                // formatStr is not null, as with "MM/dd/yyyy" for the last period end column.
                var dbc = new Binding
                {
                    StringFormat = formatStr,
                    Path = new System.Windows.PropertyPath(property),
                    FallbackValue = "-",
                    Mode = BindingMode.OneWay
                };

                // The header's Tag holds sortProperty, which can differ from the bound path: the
                // announced date column binds AnnouncedDate but tags AnnouncedDateTyped.
                var column = new GridViewColumn
                {
                    DisplayMemberBinding = dbc,
                    Header = new GridViewColumnHeader
                    {
                        Content = new TextBlock
                        {
                            Text = header
                        },
                        Tag = sortProperty
                    },
                    Width = width
                };

                return column;
            };
        }

        /// <summary>
        /// Same layout as MakeColumn, but with WeightTypeConverter attached, a fixed header and a
        /// width of 100. Each call creates a new converter along with the column.
        /// </summary>
        private static Func<GridViewColumn> MakeWeightTypeColumn()
        {
            return () =>
            {
                var dbc = new Binding
                {
                    Path = new System.Windows.PropertyPath("WeightType"),
                    FallbackValue = "-",
                    Mode = BindingMode.OneWay,
                    Converter = new WeightTypeConverter()
                };

                var column = new GridViewColumn
                {
                    DisplayMemberBinding = dbc,
                    Header = new GridViewColumnHeader
                    {
                        Content = new TextBlock
                        {
                            Text = "Index Price Weighting"
                        },
                        Tag = "WeightType"
                    },
                    Width = 100
                };

                return column;
            };
        }

        /// <summary>
        /// Columns to display in the id-lookup window's search results listview, 
        /// can be a subset of the data items properties plus the Index item'.  
        /// See GetVisibleColumns below for mapping of servTypeId to visible columns.
        /// </summary>
        private static readonly Func<GridViewColumn>[] s_Columns = new Func<GridViewColumn>[]
        {
            MakeColumn("Name", "Name", 200),
            MakeColumn("SectorTypeName", "Type", 100),
            MakeColumn("Exchange", "Exchange", 70),
            MakeColumn("Ticker", "Ticker", 70),
            MakeColumn("UserPortfolioId", "Portfolio ID", 100),
            MakeColumn("Identifier", "MELMEFEN ID", 95),
            MakeColumn("TemplateName", "Current Template", 125),
            MakeColumn("LastPEO", "LastPEO", "Last Period End", 100, "MM/dd/yyyy"),
            MakeColumn("ComponentCount", "Number of Components", 150),
            MakeColumn("CreatedBy", "Created/Modified By", 150),
            MakeWeightTypeColumn(),
            MakeColumn("LastUpdated", "Last Updated", 100),
        };

        /// <summary>
        /// Entries are in TransactionDisplayColumn order. The date and size columns bind display
        /// properties but tag the "Typed" properties for sorting.
        /// </summary>
        private static readonly Func<GridViewColumn>[] s_TransactionColumns = new Func<GridViewColumn>[]
        {
            MakeColumn("Name", "Target/Issuer", 150),
            MakeColumn("BuyerCompanyName", "Buyer/Investor", 100),
            MakeColumn("AnnouncedDate", "AnnouncedDateTyped", "Ann/Reg Filed Date", 110, null),
            MakeColumn("PrimaryFeature", "Primary Feature", 150),
            MakeColumn("TransactionTypeName", "Transaction Type", 100),
            MakeColumn("SellerCompanyName", "Sellers", 125),
            MakeColumn("TransactionSize", "TransactionSizeTyped", "Size ($mm)", 75, null),
            MakeColumn("SecuritiesOffered", "Securities Issued", 125)
        };

        /// <summary>
        /// searchType is looked up in s_VisibleColumnMap. An unknown value such as 99 gives the
        /// columns for code 2: Name, Exchange, Ticker, Ident, Template and LastPEO.
        /// </summary>
        public static IEnumerable<GridViewColumn> GetVisibleColumns(int searchType)
        {
            return GetColumnsImpl(searchType, 2, s_VisibleColumnMap, s_Columns);
        }

        /// <summary>
        /// filterType is looked up in s_TransactionVisibleColumnMap, and any unknown value gives
        /// the six columns of code 4.
        /// </summary>
        public static IEnumerable<GridViewColumn> GetTransactionResultsColumns(int filterType)
        {
            return GetColumnsImpl(filterType, 4, s_TransactionVisibleColumnMap, s_TransactionColumns);
        }

        /// <summary>
        /// The recursive call passes defaultKey as the key. It stops after one step only because
        /// both callers pass a default that is present in its map.
        /// </summary>
        private static IEnumerable<GridViewColumn> GetColumnsImpl<T>(int key, int defaultKey, Dictionary<int, T[]> map, Func<GridViewColumn>[] columnFactory)
        {
            T[] v;
            if (!map.TryGetValue(key, out v))
                return GetColumnsImpl(defaultKey, defaultKey, map, columnFactory);

            // Cast<int> reads each enum value as its integer index. Select is deferred, so the
            // factories run and new columns are built each time the result is enumerated. For code
            // 10, this yields the columns at indices 0, 1, 5 and 8: Name, Type, ID and Number of
            // Components.
            return v.Cast<int>().Select(x => columnFactory[x]());
        }
        #endregion
    }
}
