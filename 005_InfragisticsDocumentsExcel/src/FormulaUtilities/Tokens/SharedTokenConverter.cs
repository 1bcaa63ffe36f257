using System;

using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// A visitor that converts tokens between shared and non-shared token representations. If a token has no
    /// other representation the token itself is returned.
    /// </summary>
    internal class SharedTokenConverter : FormulaTokenVisitor<FormulaToken>
    {
        /// <summary>
        /// There is one instance per thread. Each Initialize call overwrites Context and the mode
        /// on that shared instance, so a converter obtained earlier on the same thread changes
        /// under its holder.
        /// </summary>
        [ThreadStatic]
        private static SharedTokenConverter _instance;
        
        private bool _getSharedTokens;

        #region Initialize

        /// <summary>
        /// With getSharedTokens true, relative Ref/Area tokens (plain and 3D) become their offset N
        /// forms. With false, N forms become absolute. Tokens already in the requested form come
        /// back unchanged.
        /// </summary>
        public static SharedTokenConverter Initialize(FormulaContext context, bool getSharedTokens)
        {
            if (_instance == null)
                _instance = new SharedTokenConverter();

            _instance.Context = context;

            _instance._getSharedTokens = getSharedTokens;

            return _instance;
        }
        #endregion // Initialize

        #region Constructor

        /// <summary>
        /// Instances are only created through the Initialize method.
        /// </summary>
        private SharedTokenConverter()
            : base()
        {
        }

        #endregion  // Constructor

        #region Visitor Methods

        #region DefaultVisit

        /// <summary>
        /// Tokens without a shared or non-shared counterpart are returned unchanged.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken DefaultVisit(FormulaToken token)
        {
            return token;
        }
        #endregion

        #region VisitArea3DNToken

        /// <summary>
        /// The Area3DNToken is converted to an Area3DToken with absolute addresses if we are not seeking shared tokens.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitArea3DNToken(Area3DNToken token)
        {
            // Context supplies the base cell for resolving offsets. The token's
            // AreRelativeAddressesOffsets flag is passed on to control how its relative parts are
            // read.
            if (!_getSharedTokens)
            {
                return new Area3DToken(
                    token.WorksheetReference,
                    token.CellAddressRange.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
                    token.TokenClass);
            }

            return token;
        }
        #endregion  // VisitArea3DNToken

        #region VisitArea3DToken

        /// <summary>
        /// If we want the shared versions and the token has relative addresses, an Area3DNToken with offsets is created.
        /// Otherwise the token is returned as is.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitArea3DToken(Area3DToken token)
        {
            // The Area3D token is not shared. If shared tokens are requested and it has
            // relative addresses, replace it with the computed Area3DN version
            if (_getSharedTokens)
            {
                // A fully absolute range has nothing to express as an offset, so it stays an
                // Area3DToken even in shared mode.
                if (token.CellAddressRange.HasRelativeAddresses)
                {
                    // The worksheet reference and token class carry over, and only the address
                    // form changes.
                    return new Area3DNToken(
                        token.WorksheetReference,
                        token.CellAddressRange.ToOffset(this.Context),
                        token.TokenClass);
                }
            }

            return token;
        }
        #endregion  // VisitArea3DToken

        #region VisitAreaNToken

        /// <summary>
        /// If we don't want the shared versions, the token is converted to an AreaToken with absolute addresses.
        /// Otherwise the token is returned as is.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitAreaNToken(AreaNToken token)
        {
            // The token class is kept, so operand class handling stays the same after conversion.
            if (!_getSharedTokens)
            {
                return new AreaToken(
                    token.CellAddressRange.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
                    token.TokenClass);
            }

            return token;
        }
        #endregion  // VisitAreaNToken

        #region VisitAreaToken

        /// <summary>
        /// If we are seeking shared versions, this is clearly a candidate for conversion.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitAreaToken(AreaToken token)
        {
            // The Area token is not shared. If shared tokens are requested and it has
            // relative addresses, replace it with the computed AreaN version
            if (_getSharedTokens)
            {
                // Absolute-only ranges are left as AreaToken, because an offset form would add
                // nothing.
                if (token.CellAddressRange.HasRelativeAddresses)
                {
                    // convert it
                    return new AreaNToken(
                        token.CellAddressRange.ToOffset(this.Context),
                        token.TokenClass);
                }
            }

            return token;
        }
        #endregion  // VisitAreaToken

        #region VisitRef3DNToken

        /// <summary>
        /// The Ref3DN token is converted to a Ref3DToken with absolute addresses if we are not seeking shared tokens.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitRef3DNToken(Ref3DNToken token)
        {
            // Same resolution as the area case, applied to a single cell address.
            if (!_getSharedTokens)
            {
                return new Ref3DToken(
                    token.WorksheetReference,
                    token.CellAddress.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
                    token.TokenClass);
            }

            return token;
        }
        #endregion  // VisitRef3DNToken

        #region VisitRef3DToken

        /// <summary>
        /// If we want the shared versions and the token has relative addresses, a Ref3DNToken with offsets is created.
        /// Otherwise the token is returned as is.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitRef3DToken(Ref3DToken token)
        {
            if (_getSharedTokens)
            {
                // Only tokens with at least one relative row or column are rewritten.
                if (token.CellAddress.HasRelativeAddresses)
                {
                    return new Ref3DNToken(
                        token.WorksheetReference,
                        token.CellAddress.ToOffset(this.Context),
                        token.TokenClass);
                }
            }

            return token;
        }
        #endregion  // VisitRef3DToken

        #region VisitRefNToken

        /// <summary>
        /// If we don't want the shared versions, the token is converted to a RefToken with absolute addresses.
        /// Otherwise the token is returned as is.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitRefNToken(RefNToken token)
        {
            // Context must be set by Initialize before visiting, because ToAbsolute resolves
            // against it.
            if (!_getSharedTokens)
            {
                return new RefToken(
                    token.CellAddress.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
                    token.TokenClass);
            }

            return token;
        }
        #endregion // VisitRefNToken

        #region VisitRefToken

        /// <summary>
        /// If we are seeking shared versions, this is clearly a candidate for conversion.
        /// </summary>
        /// <param name="token">The token to visit</param>
        public override FormulaToken VisitRefToken(RefToken token)
        {
            // The Ref token is not shared. If shared tokens are requested and it has
            // relative addresses, replace it with the computed RefN version
            if (_getSharedTokens)
            {
                // A fully absolute reference stays a RefToken in shared mode.
                if (token.CellAddress.HasRelativeAddresses)
                {
                    // convert it
                    return new RefNToken(
                        token.CellAddress.ToOffset(this.Context),
                        token.TokenClass);
                }
            }

            return token;
        } 
        #endregion  // VisitRefToken

        #endregion  // VisitMethods
    }
}
