/*
 * Converts between a sheet's DrawingML drawing part and the workbook's shape objects, in both
 * directions. On load, callbacks registered in the constructor and in InitializeForSerialization
 * push the owning sheet onto the context stack and count how deeply graphical object elements are
 * nested. When a top-level object's children finish loading, the ShapeLoader visitor turns it into
 * a WorksheetShape, adds it to the root-level list registered for this drawing part, and the
 * anchor's client data flags are copied onto it afterwards. On save, SaveCore numbers every shape
 * depth-first, saves images to collect their relationship ids, then writes the wsDr root with one
 * anchor per shape and builds each shape's element tree asynchronously. One shared Instance keeps
 * per-operation state in its fields, and LoadCore and SaveCore reset that state at the start of
 * each part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.PredefinedShapes;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelDrawingPartManager : DrawingPartManager
    {
        /// <summary>
        /// Baseline percentages written for superscript and subscript runs. On load they also act
        /// as thresholds: a baseline of 30 or more reads as superscript, -25 or less as subscript,
        /// and anything in between, such as 10, as neither.
        /// </summary>
        private const double SuperscriptBaseline = 30.0;
        private const double SubscriptBaseline = -25.0;
        /// <summary>
        /// Raised when any sp, pic, grpSp, cxnSp or graphicFrame element starts and lowered when
        /// its children finish. An object is converted only when the count falls back to zero. For
        /// a group holding two shapes the count goes 1, 2, 1, 2, 1, 0, so only the group is
        /// converted here and its children are converted by the group visitor.
        /// </summary>
        private int _currentObjectNestingLevel;
        /// <summary>
        /// The last top-level shape produced from an object element. LoadAnchorEndElement reads it
        /// because an anchor's children-loaded callback runs after the callback of the object
        /// nested inside it.
        /// </summary>
        private WorksheetShape _previouslyLoadedShape;
        /// <summary>
        /// Created fresh for each drawing part in LoadCore and registered with the load manager
        /// under the part's URI. Top-level shapes are appended to it by the ShapeLoader visitors
        /// through ShapeLoadContext.Shapes.
        /// </summary>
        private List<WorksheetShape> _rootLevelShapes;
        /// <summary>
        /// Rebuilt on every save by CacheShapeIdentityInfo, and holds every resolved shape,
        /// including shapes nested in groups. The create methods read it with the indexer, so a
        /// shape must be cached here before any of them is called for it.
        /// </summary>
        private Dictionary<WorksheetShape, ShapeIdentity> _shapeIds;
        private ShapeLoader _shapeLoader;
        /// <summary>
        /// fillRef indexes that mean "no background". ApplyStyle ignores the fillRef color for
        /// either value, and CreateDefaultCT_ShapeStyle writes index 0 for connectors.
        /// </summary>
        private const int StyleMatrixIndexNoBackground = 0;
        private const int StyleMatrixIndexNoBackground2 = 1000;

        /// <summary>
        /// The constructor is private, so this is the only instance; its mutable fields are reset
        /// per part by LoadCore, InitializeForSerialization and CacheShapeIdentityInfo.
        /// </summary>
        public static readonly ObjectModelDrawingPartManager Instance = new ObjectModelDrawingPartManager();

        private ObjectModelDrawingPartManager()
        {
            // The wsDr root callback finds the sheet that owns this drawing and pushes it onto the
            // context stack; without that sheet LoadGraphicalObjectContentEndElement returns early
            // for every object.
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/wsDr", LoadWsDrElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custClr", LoadCustClrElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custClrLst", LoadCustClrLstElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extraClrScheme", LoadExtraClrSchemeElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extraClrSchemeLst", LoadExtraClrSchemeLstElement, true);
            // Registers the shared anchor element callbacks, which put the EG_Anchor that
            // LoadAnchorEndElement and LoadGraphicalObjectContentEndElement later read onto the
            // context stack.
            ObjectModelCommonPartHelpers.RegisterShapeAnchorElementCallbacks(this);
        }

        /// <summary>
        /// Casts the generic document manager to the object-model manager, which gives access to
        /// the workbook, the load and save managers and the active part.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// Custom geometry is not parsed into objects. Asking for CacheXml makes the reader hand
        /// the raw element XML to OnUnknownXmlLoaded, and that XML is written back unchanged on
        /// save.
        /// </summary>
        public override UnknownElementAction GetUnknownElementAction(string strictElementName)
        {
            if (strictElementName == "http://purl.oclc.org/ooxml/drawingml/main/custGeom")
            {
                return UnknownElementAction.CacheXml;
            }

            return base.GetUnknownElementAction(strictElementName);
        }

        protected override void InitializeForSerialization()
        {
            // The base initialization runs first, so that the helper and wrapper registrations
            // below add to or replace its callbacks rather than being overwritten by them.
            base.InitializeForSerialization();

            _shapeLoader = new ShapeLoader(this);

            // The shared helper must register the object element callbacks before
            // RegisterGraphicalObjectContentLoadCallbacks runs, because that method captures
            // whatever element-loaded callback is already registered and wraps it.
            DrawingPartManagerHelpers.RegisterLoadCallbacks(this);
            RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cxnSp");
            RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/graphicFrame");
            RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/grpSp");
            RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/pic");
            RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/sp");
            // The same end handler serves all three anchor kinds: once the anchor's children,
            // including its object, have loaded, it copies the clientData flags onto the shape
            // just created.
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/absoluteAnchor", LoadAnchorEndElement, true);
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/oneCellAnchor", LoadAnchorEndElement, true);
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/twoCellAnchor", LoadAnchorEndElement, true);
        }

        protected override WorkItem<object> LoadCore()
        {
            // A new list per drawing part means shapes from different sheets never mix. The load
            // manager finds the list again by the part URI string.
            _rootLevelShapes = new List<WorksheetShape>();
            var manager = ExcelDocumentManager;
            var loadManager = manager.LoadManager;
            loadManager.RootLevelShapesByDrawingPartName.Add(manager.ActivePart.Uri.ToString(), _rootLevelShapes);
            return base.LoadCore();
        }

        /// <summary>
        /// Wraps the cached custGeom XML in a CT_CustomGeometry2D and attaches it to the nearest
        /// shape properties on the context stack. ShapeTypeCreator later turns that geometry into
        /// an UnknownShape that keeps it, and CreateCT_Shape writes it back. If there are no shape
        /// properties on the stack, nothing is attached, and the base handler does not run either.
        /// </summary>
        public override void OnUnknownXmlLoaded(string strictElementName, string xml)
        {
            if (strictElementName == "http://purl.oclc.org/ooxml/drawingml/main/custGeom")
            {
                var shape_properties = ContextStack.Get<CT_ShapeProperties>();
                if (shape_properties == null)
                {
                    return;
                }

                var geom = new CT_CustomGeometry2D
                {
                    XmlCache = xml
                };
                shape_properties.Geom = geom;
                // The geometry is pushed so that it is the current context object while the base
                // handler processes the cached element.
                ContextStack.Push(geom);
            }

            base.OnUnknownXmlLoaded(strictElementName, xml);
        }

        /// <summary>
        /// Only a Sheet context is saved; any other context yields a null work item. Shape ids are
        /// assigned first because every create method reads _shapeIds. Images are saved before any
        /// anchor is written because CreateCT_Picture needs their relationship ids.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            var sheet = context as Sheet;
            if (sheet == null)
            {
                return null;
            }

            var saveManager = ExcelDocumentManager.SaveManager;

            CacheShapeIdentityInfo(saveManager, sheet);
            var imageRelationshipIds = new Dictionary<ExcelImage, string>();
            return saveManager.SaveAllImages(sheet.ShapesInternal, imageRelationshipIds).Then(() =>
            {
                // CreateCT_Picture finds this dictionary through ContextStack.Get, so it must be
                // on the stack before any picture element is built.
                ContextStack.Push(imageRelationshipIds);
                var ss = sheet.ShapesInternal;
                var shapes = new List<WorksheetShape>(ss.Count);
                for (var i = 0; i < ss.Count; i++)
                {
                    // Shapes that resolve to null are left out here, just as
                    // CacheShapeIdentityInfo leaves them out, so every shape that gets written has
                    // an identity.
                    var shape = saveManager.GetResolvedShape(ss[i]);
                    if (shape != null)
                    {
                        shapes.Add(shape);
                    }
                }

                // Opens the wsDr root; the WriteEndElement calls in both continuations below close
                // it after the last anchor.
                DrawingMLSpreadsheetDrawing.WriteWsDrElement(this);
                // Chartsheets position shapes absolutely with pos and ext in EMUs. Worksheets use
                // two-cell anchors that tie a shape to its corner cells.
                if (sheet.Type == SheetType.Chartsheet)
                {
                    return Async.ForEach(shapes, shape => SaveAbsoluteAnchorElement(saveManager, shape)).Then(() =>
                    {
                        XmlWriteManager.WriteEndElement();
                    });
                }
                else
                {
                    return Async.ForEach(shapes, shape => SaveTwoCellAnchorElement(saveManager, shape)).Then(() =>
                    {
                        XmlWriteManager.WriteEndElement();
                    });
                }
            });
        }

        /// <summary>
        /// Ids start at 1 and are handed out depth-first, each parent before its children. For
        /// shapes [A, Group{B, C}, D] the ids are A=1, Group=2, B=3, C=4, D=5.
        /// </summary>
        private void CacheShapeIdentityInfo(WorkbookSaveManagerExcel2007 saveManager, Sheet sheet)
        {
            _shapeIds = new Dictionary<WorksheetShape, ShapeIdentity>();
            uint currentId = 1;
            CacheShapeIdentityInfo(saveManager, sheet.ShapesInternal, ref currentId);
        }

        private void CacheShapeIdentityInfo(
            WorkbookSaveManager saveManager,
            WorksheetShapeCollection shapes,
            ref uint currentId)
        {
            for (int i = 0; i < shapes.Count; i++)
            {
                var shape = saveManager.GetResolvedShape(shapes[i]);
                if (shape == null)
                {
                    continue;
                }

                // Dictionary.Add requires each resolved shape to occur only once in the whole
                // tree. The identity also fixes the name that is written, generated from the id
                // when the shape has none.
                _shapeIds.Add(shape, new ShapeIdentity(shape, currentId++));

                var shapeGroup = shape as WorksheetShapeGroupBase;
                if (shapeGroup != null)
                {
                    // Recursing through the shared ref counter keeps ids unique across nesting
                    // levels, so a nested shape never reuses a number given to a top-level shape.
                    CacheShapeIdentityInfo(saveManager, shapeGroup.Shapes, ref currentId);
                }
            }
        }

        /// <summary>
        /// Builds a cxnSp element. It returns null when the shape has no preset type. Fill and
        /// outline are converted by their visitors from the resolved values, and a default style is
        /// attached so the connector keeps the theme look of a connector.
        /// </summary>
        private CT_Connector CreateCT_Connector(WorksheetShape shape)
        {
            if (!shape.Type2007.HasValue)
            {
                return null;
            }

            var identity = _shapeIds[shape];

            var result = new CT_Connector
            {
                Macro = shape.Macro,
                FPublished = shape.FPublished,
                NvCxnSpPr = new CT_ConnectorNonVisual()
                {
                    CNvPr = new CT_NonVisualDrawingProps()
                    {
                        Id = (ST_DrawingElementId)identity.Id,
                        Name = identity.Name,
                        Hidden = !shape.Visible
                    },
                    CNvCxnSpPr = new CT_NonVisualConnectorProperties()
                },
                SpPr = new CT_ShapeProperties()
                {
                    Geom = new CT_PresetGeometry2D()
                    {
                        Prst = shape.Type2007.Value,
                        AvLst = new CT_GeomGuideList()
                    },
                    Fill = shape.FillResolved.Accept(IEG_ShapeFillVisitor.Instance, ExcelDocumentManager),
                    Ln = shape.OutlineResolved.Accept(CT_ShapeOutlineVisitor.Instance, ExcelDocumentManager),
                    Xfrm = shape.GetCT_Transform2D()
                },
                Style = CreateDefaultCT_ShapeStyle(shape)
            };

            return result;
        }

        /// <summary>
        /// Returns a null work item when there is no loaded graphical content and the round-trip
        /// holder exists but carries no chart data. Otherwise it creates the chart part, and then
        /// builds the graphicFrame that references it by relationship id.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateCT_GraphicalObjectFrame(WorksheetChart chart)
        {
            if (chart.Excel2007GraphicalObjectContent == null && chart.Excel2007RoundTripData != null && chart.Excel2007RoundTripData.Data == null)
            {
                return null;
            }
            var manager = ExcelDocumentManager;
            // ChartEx chart types go to the chartex part manager and are referenced through the
            // chartex chart element. All other chart types use the classic chart part and the
            // c:chart element.
            if (WorksheetChart.IsChartEx(chart.ChartType))
            {
                return manager
                    .CreatePart(ObjectModelChartExPartManager.Instance, chart)
                    .Then(t =>
                  {
                      // The part creation result pairs the new part's URI with the relationship id
                      // that points to it from this drawing part.
                      var result = t.GetResult();
                      Uri activePartUri = result.Item1;
                      string resultRelId = result.Item2;

                      var identity = _shapeIds[chart];
                      // The relationship number does two jobs: it becomes the cNvPr id, and it
                      // forms the default name. For "rId3" the id is 3 and an unnamed chart
                      // becomes "Chart 3". If the number cannot be parsed, the whole non-visual
                      // block is left out.
                      Nullable<int> relNumber = ParseRelId(resultRelId);
                      string chartName = string.IsNullOrEmpty(chart.Name)
                                   ? relNumber.HasValue
                                         ? string.Format("Chart {0}", relNumber.Value)
                                         : null
                                   : chart.Name;

                      var graphicFrame = new CT_GraphicalObjectFrame
                      {
                          Macro = chart.Macro,
                          FPublished = chart.FPublished,
                          Graphic = new CT_GraphicalObject
                          {
                              GraphicData = new CT_GraphicalObjectData
                              {
                                  ContentByStrictElementName = new List<Tuple<string, object>>
                                            {
                                                Tuple.Create("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", (object)new CT_RelId{ Id = resultRelId })
                                            },
                                  Uri = DrawingMLChart2014.Instance.GetNamespaceUri(manager.Conformance)
                              }
                          },
                          NvGraphicFramePr = relNumber.HasValue ? new CT_GraphicalObjectFrameNonVisual()
                          {
                              CNvPr = new CT_NonVisualDrawingProps()
                              {
                                  Id = new ST_DrawingElementId((uint)relNumber.Value),
                                  Name = chartName,
                                  Hidden = !chart.Visible
                              },
                              CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties()
                          } : null,
                          Xfrm = chart.GetCT_Transform2D()
                      };
                      return (IGraphicalObjectContent)graphicFrame;
                  });
            }
            return manager
                .CreatePart(ObjectModelChartPartManager.Instance, chart)
                .Then(t =>
              {
                  var result = t.GetResult();
                  Uri activePartUri = result.Item1;
                  string resultRelId = result.Item2;

                  var identity = _shapeIds[chart];
                  // Same rule as for chartex: the relationship number serves as drawing id and
                  // default name, taking the place of the sequential id assigned in _shapeIds.
                  Nullable<int> relNumber = ParseRelId(resultRelId);
                  string chartName = string.IsNullOrEmpty(chart.Name)
                      ? relNumber.HasValue
                            ? string.Format("Chart {0}", relNumber.Value)
                            : null
                      : chart.Name;

                  var graphicFrame = new CT_GraphicalObjectFrame
                  {
                      Macro = chart.Macro,
                      FPublished = chart.FPublished,
                      Graphic = new CT_GraphicalObject
                      {
                          GraphicData = new CT_GraphicalObjectData
                          {
                              ContentByStrictElementName = new List<Tuple<string, object>>
                                    {
                                        Tuple.Create("http://purl.oclc.org/ooxml/drawingml/chart/chart", (object)new CT_RelId { Id = resultRelId })
                                    },
                              Uri = DrawingMLChart.Instance.GetNamespaceUri(manager.Conformance)
                          }
                      },
                      NvGraphicFramePr = relNumber.HasValue ? new CT_GraphicalObjectFrameNonVisual()
                      {
                          CNvPr = new CT_NonVisualDrawingProps()
                          {
                              Id = new ST_DrawingElementId((uint)relNumber.Value),
                              Name = chartName,
                              Hidden = !chart.Visible
                          },
                          CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties()
                      } : null,
                      Xfrm = chart.GetCT_Transform2D()
                  };
                  return (IGraphicalObjectContent)graphicFrame;
              });
        }

        /// <summary>
        /// Removes every "rId" occurrence and parses what is left as an integer. "rId12" gives 12,
        /// while "rel5" and null or empty input give null.
        /// </summary>
        private static Nullable<int> ParseRelId(string relId)
        {
            if (string.IsNullOrEmpty(relId))
            {
                return null;
            }
            var relIdNoPrefix = relId.Replace("rId", string.Empty);
            int result = 0;
            if (int.TryParse(relIdNoPrefix, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Applies only to shapes that carry a slicer name. It builds a frame holding a slicer
        /// element with that name and id, then merges it through Utilities.MergeObject with the
        /// frame kept from load. The result becomes the preferred choice in an AlternateContent
        /// block.
        /// </summary>
        private IGraphicalObjectContent CreateCT_GraphicalObjectFrameForSlicer(WorksheetShape shape)
        {
            if (shape.SlicerName2007 == null)
            {
                return null;
            }

            var manager = ExcelDocumentManager;
            var identity = _shapeIds[shape];

            var labelFrame = new CT_GraphicalObjectFrame
            {
                Macro = shape.Macro,
                FPublished = shape.FPublished,
                Graphic = new CT_GraphicalObject
                {
                    GraphicData = new CT_GraphicalObjectData
                    {
                        Uri = Drawing2010Slicer.Instance.GetNamespaceUri(manager.Conformance),
                        ContentByStrictElementName = new List<Tuple<string, object>>
                        {
                            Tuple.Create(
                                "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer",
                                (object)new CT_Slicer() { Name = shape.SlicerName2007 })
                        }
                    }
                },
                NvGraphicFramePr = new CT_GraphicalObjectFrameNonVisual()
                {
                    CNvPr = new CT_NonVisualDrawingProps()
                    {
                        Id = (ST_DrawingElementId)identity.Id,
                        Hidden = !shape.Visible,
                        Name = shape.SlicerName2007
                    },
                    CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties()
                },
                Xfrm = shape.GetCT_Transform2D()
            };

            // Slicer2007GraphicalObjectContent is the frame stored by VisitCT_GraphicalObjectFrame
            // when the slicer placeholder was loaded.
            return Utilities.MergeObject(labelFrame, shape.Slicer2007GraphicalObjectContent);
        }

        /// <summary>
        /// The group element gets its own identity and group transform. Each child that resolves to
        /// a shape goes through CreateRootGraphicalObjectContent, so merging and slicer wrapping
        /// apply at every nesting level. Children are appended in collection order.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateCT_GroupShape(WorkbookSaveManagerExcel2007 saveManager, WorksheetShapeGroup group)
        {
            var identity = _shapeIds[group];
            var groupShape = new CT_GroupShape()
            {
                NvGrpSpPr = new CT_GroupShapeNonVisual()
                {
                    CNvPr = new CT_NonVisualDrawingProps()
                    {
                        Id = (ST_DrawingElementId)identity.Id,
                        Name = identity.Name,
                        Hidden = !group.Visible
                    },
                    CNvGrpSpPr = new CT_NonVisualGroupDrawingShapeProps()
                },
                GrpSpPr = new CT_GroupShapeProperties()
                {
                    Xfrm = group.GetCT_GroupTransform2D()
                }
            };

            // The callbacks add children in index order, which keeps the written child order equal
            // to the group's shape order.
            return Async.For(0, group.Shapes.Count, 1, i =>
         {
             var shape = saveManager.GetResolvedShape(group.Shapes[i]);
             return Async.If(shape != null, () =>
           {
               WorkItem<IGraphicalObjectContent> item = CreateRootGraphicalObjectContent(saveManager, shape);
               return item.Then(t =>
               {
                   groupShape.Shapes.Add(t.GetResult());
               }
                             );
           });
         })
                    .Then(() =>
                    {
                        return (IGraphicalObjectContent)groupShape;
                    });
        }

        /// <summary>
        /// Needs the image relationship dictionary that SaveCore pushes, and returns null without
        /// it. The blip embeds the relationship id stored for the image's ExcelImage, so that image
        /// must be among those SaveAllImages saved. The name doubles as the description, and the
        /// aspect ratio is locked.
        /// </summary>
        private CT_Picture CreateCT_Picture(WorksheetImage image)
        {
            var relationshipIds = ContextStack.Get<Dictionary<ExcelImage, string>>();
            if (relationshipIds == null)
            {
                return null;
            }

            var identity = _shapeIds[image];
            var excelImage = ((IWorksheetImage)image).Image;

            var result = new CT_Picture
            {
                Macro = image.Macro,
                FPublished = image.FPublished,
                NvPicPr = new CT_PictureNonVisual()
                {
                    CNvPr = new CT_NonVisualDrawingProps()
                    {
                        Id = (ST_DrawingElementId)identity.Id,
                        Name = identity.Name,
                        Descr = identity.Name,
                        Hidden = !image.Visible
                    },
                    CNvPicPr = new CT_NonVisualPictureProperties()
                    {
                        PicLocks = new CT_PictureLocking() { NoChangeAspect = true }
                    }
                },
                BlipFill = new CT_BlipFillProperties()
                {
                    Blip = new CT_Blip()
                    {
                        Embed = relationshipIds[excelImage]
                    },
                    FillMode = new CT_StretchInfoProperties()
                    {
                        FillRect = new CT_RelativeRect()
                    }
                },
                SpPr = new CT_ShapeProperties()
                {
                    Geom = new CT_PresetGeometry2D()
                    {
                        Prst = ST_ShapeType.rect,
                        AvLst = new CT_GeomGuideList()
                    },
                    Xfrm = image.GetCT_Transform2D()
                }
            };

            return result;
        }

        /// <summary>
        /// Chooses the geometry first. An UnknownShape that kept a custom geometry from load writes
        /// that geometry back. Otherwise a preset geometry is built from Type2007. With neither, no
        /// element is built and null is returned.
        /// </summary>
        private CT_Shape CreateCT_Shape(WorksheetShape shape)
        {
            IEG_Geometry geometry = null;
            if (shape is UnknownShape && ((UnknownShape)shape).CustomGeometry2D is CT_CustomGeometry2D)
            {
                geometry = (CT_CustomGeometry2D)((UnknownShape)shape).CustomGeometry2D;
            }
            else if (shape.Type2007.HasValue)
            {
                geometry = new CT_PresetGeometry2D()
                {
                    Prst = shape.Type2007.Value,
                    AvLst = new CT_GeomGuideList()
                };
            }

            if (geometry == null)
            {
                return null;
            }

            var identity = _shapeIds[shape];

            var result = new CT_Shape
            {
                Macro = shape.Macro,
                Textlink = shape.Textlink,
                FLocksText = shape.FLocksText,
                FPublished = shape.FPublished,
                NvSpPr = new CT_ShapeNonVisual()
                {
                    CNvPr = new CT_NonVisualDrawingProps()
                    {
                        Id = (ST_DrawingElementId)identity.Id,
                        Name = identity.Name,
                        Hidden = !shape.Visible
                    },
                    CNvSpPr = new CT_NonVisualDrawingShapeProps()
                },
                SpPr = new CT_ShapeProperties()
                {
                    Geom = geometry,
                    Fill = shape.FillResolved.Accept(IEG_ShapeFillVisitor.Instance, ExcelDocumentManager),
                    Ln = shape.OutlineResolved.Accept(CT_ShapeOutlineVisitor.Instance, ExcelDocumentManager),
                    Xfrm = shape.GetCT_Transform2D()
                },
                Style = CreateDefaultCT_ShapeStyle(shape),
                TxBody = CreateCT_TextBody(shape)
            };

            return result;
        }

        /// <summary>
        /// Maps a workbook color to a DrawingML solid fill. Automatic becomes the system window
        /// color. A theme color wins over an explicit color. An explicit color becomes a system
        /// color when one matches, otherwise sRGB. Anything else falls back to the resolved color.
        /// Tint is applied to every branch except automatic.
        /// </summary>
        public static CT_SolidFillProperties CreateCT_SolidFillProperties(WorkbookColorInfo solidFillColor)
        {
            EG_ColorChoice color;
            if (solidFillColor.IsAutomatic)
            {
                color = new CT_SysColor()
                {
                    Value = ST_SystemColorVal.window,
                    LastColor = (ST_HexColorRGB)SystemColorsInternal.WindowColor
                };
            }
            else
            {
                // A theme color is written as a scheme reference, so the shape follows theme
                // changes instead of freezing the current RGB value.
                if (solidFillColor.ThemeColorType.HasValue)
                {
                    color = new CT_SchemeColor()
                    {
                        Value = solidFillColor.ThemeColorType.Value.ToST_SchemeColorVal()
                    };
                }
                else if (solidFillColor.Color.HasValue)
                {
                    var nativeColor = solidFillColor.Color.Value;
                    var systemColor = nativeColor.ToST_SystemColorVal();
                    if (systemColor.HasValue)
                    {
                        // LastColor stores the actual RGB value next to the system color name, for
                        // readers that cannot resolve system colors.
                        color = new CT_SysColor()
                        {
                            Value = systemColor.Value,
                            LastColor = (ST_HexColorRGB)nativeColor
                        };
                    }
                    else
                    {
                        color = new CT_SRgbColor()
                        {
                            Value = (ST_HexColorRGB)nativeColor
                        };

                        // Transparency is written as an alpha percentage of full opacity. A = 128
                        // gives 128 / 255 * 100, about 50.2 percent, and opaque colors (A = 255)
                        // get no alpha transform.
                        if (nativeColor.A != 0xff)
                        {
                            ((CT_SRgbColor)color).ColorTransforms.Add(
                                new ColorTransform_Alpha()
                                {
                                    Value = (ST_PositiveFixedPercentage)new ST_Percentage(nativeColor.A / 255.0 * 100)
                                });
                        }
                    }
                }
                else
                {
                    // The color has neither a theme nor an explicit value, so the resolved color
                    // is converted to a native color and written as sRGB.
                    color = new CT_SRgbColor()
                    {
                        Value = (ST_HexColorRGB)Utilities.ToNative(solidFillColor.GetResolvedColorInternal(null, false, true))
                    };
                }

                // A negative tint darkens only: tint -0.25 gives lumMod 75 percent. A positive
                // tint lightens: tint 0.4 gives lumMod 60 percent and lumOff 40 percent.
                if (solidFillColor.Tint.HasValue)
                {
                    var tint = solidFillColor.Tint.Value;
                    if (tint < 0)
                    {
                        color.ColorTransforms.Add(
                            new ColorTransform_LumMod()
                            {
                                Value = (ST_Percentage)((1 + tint) * 100.0)
                            });
                    }
                    else
                    {
                        color.ColorTransforms.Add(
                            new ColorTransform_LumMod()
                            {
                                Value = (ST_Percentage)((1.0 - tint) * 100.0)
                            });
                        color.ColorTransforms.Add(
                            new ColorTransform_LumOff()
                            {
                                Value = (ST_Percentage)(tint * 100.0)
                            });
                    }
                }
            }

            var result = new CT_SolidFillProperties()
            {
                Value = color
            };

            return result;
        }

        /// <summary>
        /// Returns null when the shape cannot hold text or holds none. Body properties start from
        /// those kept at load, so unmodeled settings survive. Vertical alignment always sets the
        /// anchor. Of the horizontal alignments, only Center sets anchorCtr.
        /// </summary>
        private CT_TextBody CreateCT_TextBody(WorksheetShape shape)
        {
            var identity = _shapeIds[shape];

            var excelDocumentManager = ExcelDocumentManager;
            var workbook = excelDocumentManager.Workbook;

            var wsWithText = shape as WorksheetShapeWithText;
            if (wsWithText == null || wsWithText.Text == null)
            {
                return null;
            }

            var result = new CT_TextBody
            {
                LstStyle = new CT_TextListStyle(),
                BodyProperties = CT_TextBodyProperties.GetOrCreate(wsWithText.Text.RoundTrip2007Properties as CT_TextBodyPropertiesBase),
            };

            result.BodyProperties.Anchor = wsWithText.Text.VerticalAlignment.ToST_TextAnchoringType();

            if (wsWithText.Text.HorizontalAlignment.HasValue)
            {
                if (wsWithText.Text.HorizontalAlignment.Value == HorizontalTextAlignment.Center)
                {
                    result.BodyProperties.AnchorCenter = true;
                }
            }

            // Each paragraph keeps its alignment in pPr, and each of its runs becomes an a:r
            // element.
            foreach (var paragraph in wsWithText.Text.Paragraphs)
            {
                var ghf = new CT_TextParagraph()
                {
                    PPr = new CT_TextParagraphProperties()
                    {
                        Algn = paragraph.Alignment.ToST_TextAlignType()
                    }
                };

                // Text before the first run (all of it when there are none) is written as a run without a font.
                var runs = new List<FormattingRunBase>(paragraph.GetFormattingRuns(workbook));
                // The start position of the first run decides: if runs start at 0 nothing is
                // added, and if the first run starts later, a run at position 0 is inserted so the
                // leading characters are not lost.
                if ((runs.Count == 0 ? paragraph.UnformattedString.Length : runs[0].FirstFormattedCharInOwner) > 0)
                {
                    runs.Insert(0, new FormattedTextRun(paragraph, 0));
                }

                foreach (FormattedTextRun run in runs)
                {
                    var textRun = new CT_RegularTextRun()
                    {
                        RPr = (CT_TextCharacterProperties)run.RoundTrip2007Properties ?? new CT_TextCharacterProperties(),
                        T = run.UnformattedString
                    };

                    var fontProxy = run.HasFont
                                        ? run.GetFontInternal(workbook)
                                        : null;

                    if (fontProxy != null)
                    {
                        if (fontProxy.Height > 0)
                        {
                            // Font height is stored in twips and sz in hundredths of a point. 220
                            // twips (11 pt) is written as 1100. Zero or negative heights leave sz
                            // as it is.
                            textRun.RPr.Sz = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.TwipsToHundredthPoints(fontProxy.Height);
                        }

                        // Bold, italic and strikeout are written only when explicitly True; False
                        // and Default leave the round-trip value, if any, in place.
                        if (fontProxy.Bold == ExcelDefaultableBoolean.True)
                        {
                            textRun.RPr.B = Utilities.ToBoolean(fontProxy.Bold);
                        }

                        if (fontProxy.Italic == ExcelDefaultableBoolean.True)
                        {
                            textRun.RPr.I = Utilities.ToBoolean(fontProxy.Italic);
                        }

                        var fontUnderlineStyle = fontProxy.UnderlineStyle;
                        if (fontUnderlineStyle != FontUnderlineStyle.Default)
                        {
                            textRun.RPr.U = fontUnderlineStyle.ToST_TextUnderlineType();
                        }

                        if (fontProxy.Strikeout == ExcelDefaultableBoolean.True)
                        {
                            textRun.RPr.Strike = ST_TextStrikeType.sngStrike;
                        }

                        // Superscript and subscript become baseline offsets of 30 and -25 percent;
                        // None writes nothing.
                        var superscriptSubscriptStyle = fontProxy.SuperscriptSubscriptStyle;
                        switch (superscriptSubscriptStyle)
                        {
                            case FontSuperscriptSubscriptStyle.Superscript:
                                textRun.RPr.Baseline = new ST_Percentage(SuperscriptBaseline);
                                break;
                            case FontSuperscriptSubscriptStyle.Subscript:
                                textRun.RPr.Baseline = new ST_Percentage(SubscriptBaseline);
                                break;
                        }

                        if (fontProxy.ColorInfo != null)
                        {
                            textRun.RPr.Fill = CreateCT_SolidFillProperties(fontProxy.ColorInfo);
                        }

                        if (!string.IsNullOrEmpty(fontProxy.Name))
                        {
                            textRun.RPr.Latin = new CT_TextFont()
                            {
                                Typeface = fontProxy.Name
                            };
                        }
                    }

                    ghf.R.Add(textRun);
                }

                result.P.Add(ghf);
            }

            return result;
        }

        /// <summary>
        /// Builds the theme style references written for every new shape and connector. Connectors
        /// use line index 1, fill index 0 (no background) and font color tx1. Other shapes use line
        /// index 2 with accent1 shaded 50 percent, fill index 1 and font color lt1. The effect
        /// index is 0 for both.
        /// </summary>
        private static CT_ShapeStyle CreateDefaultCT_ShapeStyle(WorksheetShape shape)
        {
            var result = new CT_ShapeStyle()
            {
                LnRef = new CT_StyleMatrixReference()
                {
                    Idx = (uint)(shape.IsConnector ? 1 : 2),
                    Color = new CT_SchemeColor() { Value = ST_SchemeColorVal.accent1 }
                },
                FillRef = new CT_StyleMatrixReference()
                {
                    Idx = (uint)(shape.IsConnector ? StyleMatrixIndexNoBackground : 1),
                    Color = new CT_SchemeColor() { Value = ST_SchemeColorVal.accent1 },
                },
                EffectRef = new CT_StyleMatrixReference()
                {
                    Idx = 0,
                    Color = new CT_SchemeColor() { Value = ST_SchemeColorVal.accent1 },
                },
                FontRef = new CT_FontReference() { Idx = ST_FontCollectionIndex._minor, Color = new CT_SchemeColor() { Value = shape.IsConnector ? ST_SchemeColorVal.tx1 : ST_SchemeColorVal.lt1 } }
            };

            if (!shape.IsConnector)
            {
                ((CT_SchemeColor)(result.LnRef.Color)).ColorTransforms.Add(
                    new ColorTransform_Shade()
                        {
                            Value = (ST_PositiveFixedPercentage)new ST_Percentage(50d)
                        });
            }

            return result;
        }

        /// <summary>
        /// First builds the element for the shape's kind, then merges it with the graphical content
        /// kept from load. For a slicer the result goes into an AlternateContent block whose choice
        /// is the slicer frame and whose fallback is the normal element.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateRootGraphicalObjectContent(
            WorkbookSaveManagerExcel2007 saveManager,
            WorksheetShape shape)
        {
            return CreateRootGraphicalObjectContentHelper(saveManager, shape).Then(t =>
            {
                var graphicalObjectContent = t.GetResult();
                graphicalObjectContent = Utilities.MergeObject(graphicalObjectContent, shape.Excel2007GraphicalObjectContent);
                var slicerGraphicFrame = CreateCT_GraphicalObjectFrameForSlicer(shape);
                if (slicerGraphicFrame != null)
                {
                    var alternateContent = new AlternateGraphicalObjectContent
                    {
                        ChoicesByRequiredNamespaces = new List<Tuple<XmlNamespaceDefinitionBase[], IGraphicalObjectContent>>
                        {
                            Tuple.Create(
                                new XmlNamespaceDefinitionBase[]{Drawing2010Main.Instance},
                                slicerGraphicFrame)
                        },
                        FallbackContent = graphicalObjectContent
                    };
                    return alternateContent;
                }
                return graphicalObjectContent;
            });
        }

        /// <summary>
        /// The checks run in a fixed order: group, image, chart, connector flag, then ordinary
        /// shape. UseCxnShapePropertiesElement is set on load from the element kind, so a shape
        /// loaded as cxnSp is saved as cxnSp again.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateRootGraphicalObjectContentHelper(
            WorkbookSaveManagerExcel2007 saveManager,
            WorksheetShape shape)
        {
            var groupShape = shape as WorksheetShapeGroup;
            if (groupShape != null)
            {
                return CreateCT_GroupShape(saveManager, groupShape);
            }

            var image = shape as WorksheetImage;
            if (image != null)
            {
                return WorkItem.FromResult((IGraphicalObjectContent)CreateCT_Picture(image));
            }

            var chart = shape as WorksheetChart;
            if (chart != null)
            {
                return CreateCT_GraphicalObjectFrame(chart);
            }

            if (shape.UseCxnShapePropertiesElement)
            {
                return WorkItem.FromResult((IGraphicalObjectContent)CreateCT_Connector(shape));
            }

            return WorkItem.FromResult((IGraphicalObjectContent)CreateCT_Shape(shape));
        }

        /// <summary>
        /// Converts a position inside a cell, given in percent, into EMU offsets. Twips are rounded
        /// half away from zero before conversion. A 1440-twip column with X = 25 gives 360 twips,
        /// which is 228600 EMUs at 635 EMUs per twip.
        /// </summary>
        private static void GetOffsetsInCell(WorksheetCell cell, PointF position, out long colOffsetEmus, out long rowOffsetEmus)
        {
            var worksheet = cell.Worksheet;
            var colWidthInTwips = worksheet.GetColumnWidthInTwips(cell.ColumnIndex, false);
            var rowHeightInTwips = (float)worksheet.GetRowHeightInTwips(cell.RowIndex, false, true);

            var positionRatioX = position.X / 100; // Shape.TopLeftCornerPosition/BottomRightCornerPosition specify position of the shape in a cell as a percentage from 0-100 in the X and Y directions.
            var positionRatioY = position.Y / 100;

            var colOffsetTwips = positionRatioX * colWidthInTwips;
            var rowOffsetTwips = positionRatioY * rowHeightInTwips;

            colOffsetEmus = (long)Utilities.TwipsToEMU((long)MathUtilities.MidpointRoundingAwayFromZero(colOffsetTwips));
            rowOffsetEmus = (long)Utilities.TwipsToEMU((long)MathUtilities.MidpointRoundingAwayFromZero(rowOffsetTwips));
        }

        /// <summary>
        /// Copies the anchor's clientData locking and printing flags onto the shape created from
        /// the anchor's object. It does nothing when no shape was produced, no anchor is on the
        /// stack, or the anchor has no clientData.
        /// </summary>
        private void LoadAnchorEndElement(XmlPartManagerBase partManager)
        {
            if (_previouslyLoadedShape == null)
            {
                return;
            }

            var anchor = partManager.ContextStack.Get<EG_Anchor>();
            if (anchor == null)
            {
                return;
            }

            if (anchor.ClientData == null)
            {
                return;
            }

            _previouslyLoadedShape.FLocksWithSheet = anchor.ClientData.FLocksWithSheet;
            _previouslyLoadedShape.FPrintsWithSheet = anchor.ClientData.FPrintsWithSheet;
        }

        /// <summary>
        /// Reads the custom color element through DrawingMLMain; the name it returns is not kept.
        /// </summary>
        private static void LoadCustClrElement(XmlPartManagerBase partManager)
        {
            string name;
            DrawingMLMain.ReadCustClrElement(partManager, out name);
        }

        private static void LoadCustClrLstElement(XmlPartManagerBase partManager)
        {
        }

        private static void LoadExtraClrSchemeElement(XmlPartManagerBase partManager)
        {
        }

        private static void LoadExtraClrSchemeLstElement(XmlPartManagerBase partManager)
        {
        }

        private void LoadGraphicalObjectContentEndElement(XmlPartManagerBase partManager)
        {
            // Lowered before the missing-context check, so that an object that cannot be built
            // still closes its level.
            _currentObjectNestingLevel--;
            // Content, sheet and anchor are all found on the context stack: the object element,
            // LoadWsDrElement and the anchor callbacks put them there.
            var content = partManager.ContextStack.Get<IGraphicalObjectContent>();
            var sheet = partManager.ContextStack.Get<Sheet>();
            var anchor = partManager.ContextStack.Get<EG_Anchor>();
            if (content == null || sheet == null || anchor == null)
            {
                return;
            }

            // A nested object, such as a group's child, is left for its parent to convert.
            // VisitCT_GroupShape visits the children itself, and handling them here would add them
            // to the root list as well.
            if (_currentObjectNestingLevel > 0)
            {
                return;
            }

            var context = new ShapeLoadContext()
            {
                Sheet = sheet,
                Shapes = _rootLevelShapes
            };

            // The visitor appends the shape to _rootLevelShapes and returns it, or returns null
            // when the content cannot be converted.
            _previouslyLoadedShape = content.Accept<ShapeLoadContext, WorksheetShape>(_shapeLoader, context);
            if (_previouslyLoadedShape != null)
            {
                // The anchor from the stack gives the shape its position and size in the sheet.
                ExcelDocumentManager.LoadManager.SetShapeAnchor(_previouslyLoadedShape, anchor);
                return;
            }

            // When conversion fails inside an mc:Choice, marking the choice unsupported tells the
            // reader that this choice produced nothing usable.
            if (XmlReadManager.IsInAlternateContentChoice)
            {
                XmlReadManager.MarkCurrentAlternateContentChoiceUnsupported();
            }
        }

        /// <summary>
        /// Finds the sheet that owns this drawing: the parent part on top of ParentPartStack is the
        /// sheet part, and the load manager maps its URI to the sheet. With no active part, no
        /// parent or no known sheet, nothing is pushed.
        /// </summary>
        private static void LoadWsDrElement(XmlPartManagerBase partManager)
        {
            var manager = GetExcelDocumentManager(partManager);
            var activePart = manager.ActivePart;
            if (activePart == null)
            {
                return;
            }

            Sheet sheet = null;
            if (manager.ParentPartStack.Count != 0)
            {
                var parentPart = manager.ParentPartStack.Peek();
                sheet = manager.LoadManager.GetSheet(parentPart.Uri.ToString());
            }

            if (sheet == null)
            {
                return;
            }

            partManager.ContextStack.Push(sheet);
        }

        /// <summary>
        /// Wraps the element-loaded callback already registered for the element so the nesting
        /// count rises before the original runs, and adds the end handler that lowers it and
        /// converts the object. The original delegate is captured at call time, so registrations
        /// made later are not wrapped.
        /// </summary>
        private void RegisterGraphicalObjectContentLoadCallbacks(string strictElementName)
        {
            Action<XmlPartManagerBase> originalCallback = GetElementLoadCallbacks(strictElementName).OnElementLoaded;
            RegisterOnElementLoadedCallback(strictElementName, (XmlPartManagerBase p) =>
            {
                _currentObjectNestingLevel++;
                originalCallback(p);
            }, false);
            RegisterOnChildrenLoadedCallback(strictElementName, LoadGraphicalObjectContentEndElement, true);
        }

        /// <summary>
        /// Each visit builds the matching shape, copies the shared properties and appends it to
        /// context.Shapes. That collection is the root list for top-level objects and a group's
        /// Shapes collection for children. A visit that cannot build a shape returns null and
        /// appends nothing.
        /// </summary>
        private class ShapeLoader : IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>
        {
            private readonly WorkbookLoadManagerExcel2007 _loadManager;
            private readonly ObjectModelDrawingPartManager _partManager;
            private readonly ShapeFillCreator _fillCreator;

            public ShapeLoader(ObjectModelDrawingPartManager partManager)
            {
                _fillCreator = new ShapeFillCreator(this);
                _loadManager = partManager.ExcelDocumentManager.LoadManager;
                _partManager = partManager;
            }

            /// <summary>
            /// Returns no shape for AlternateContent.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, ShapeLoadContext argument)
            {
                // Handled explicitly as part of the choice/switch logic
                return null;
            }

            /// <summary>
            /// The geometry decides the shape class: preset geometry maps to a predefined or
            /// unknown shape, custom geometry to an UnknownShape. The style is applied before spPr,
            /// so explicit fill and outline override the style colors. Setting
            /// UseCxnShapePropertiesElement makes the save write a cxnSp element again.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Connector(CT_Connector value, ShapeLoadContext context)
            {
                WorksheetShape shape;
                if (value.SpPr != null && value.SpPr.Geom != null)
                {
                    shape = value.SpPr.Geom.Accept(ShapeTypeCreator.Instance, false);
                }
                else
                {
                    shape = new UnknownShape();
                }

                shape.Excel2007GraphicalObjectContent = value;
                shape.Macro = value.Macro;
                shape.FPublished = value.FPublished;
                shape.Name = GetNameValue(value.NvCxnSpPr);
                // A missing id falls back to the default value of ST_DrawingElementId.
                shape.ShapeId = (uint)GetIdValue(value.NvCxnSpPr).GetValueOrDefault();
                shape.Visible = !GetHiddenValue(value.NvCxnSpPr);
                shape.UseCxnShapePropertiesElement = true;
                ApplyStyle(shape, value.Style, context);

                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                    {
                        shape.Fill = value.SpPr.Fill.Accept<Workbook, ShapeFill>(_fillCreator, context.Sheet.Workbook);
                    }

                    if (value.SpPr.Ln != null)
                    {
                        shape.Outline = UpdateShapeOutline(shape.Outline, value.SpPr.Ln, context);
                    }

                    ApplyXfrm(shape, value.SpPr.Xfrm);
                }

                context.Shapes.Add(shape);
                return shape;
            }

            /// <summary>
            /// A frame is a chart when it contains a classic chart element, checked first, or a
            /// chartex chart element. It is a slicer placeholder when it contains a slicer element.
            /// Frames with no graphic data, with a chart reference lacking a relationship id, or
            /// with neither kind of content produce no shape.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, ShapeLoadContext context)
            {
                if (value.Graphic == null || value.Graphic.GraphicData == null)
                {
                    return null;
                }

                bool isChartEx = false;
                var graphicData = value.Graphic.GraphicData.ContentByStrictElementName.FirstOrDefault(t => t.Item1 == "http://purl.oclc.org/ooxml/drawingml/chart/chart");
                if (graphicData == null)
                {
                    graphicData = value.Graphic.GraphicData.ContentByStrictElementName.FirstOrDefault(t => t.Item1 == "http://schemas.microsoft.com/office/drawing/2014/chartex/chart");
                    isChartEx = graphicData != null;
                }
                if (graphicData != null)
                {
                    var relId = graphicData.Item2 as CT_RelId;
                    if (relId == null || relId.Id == null)
                    {
                        return null;
                    }

                    // Look up the chart object in the package
                    CT_ChartSpace ctChartSpace = null;
                    CT_ChartSpaceEx ctChartSpaceEx = null;
                    // Despite the variable names, these are the relationships of the active
                    // drawing part, which is where chart references are stored.
                    var package = _partManager.ExcelDocumentManager.ActivePart;
                    var workbookRelationships = package.GetRelationships();
                    string relationshipType = isChartEx
                        ? "http://purl.oclc.org/ooxml/office/2014/relationships/chartEx"
                        : "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
                    string chartRelationshipType = isChartEx
                                    ? "http://schemas.microsoft.com/office/2014/relationships/chartEx"
                                    : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
                    if (isChartEx)
                    {
                        // If the part has no chartEx relationship, fall back
                        // to the regular chart relationship types.
                        bool hasRelationshipOfChartType = false;
                        foreach (var relationship in workbookRelationships)
                        {
                            if ((relationship.RelationshipType == chartRelationshipType) ||
                                (relationship.RelationshipType == relationshipType))
                            {
                                hasRelationshipOfChartType = true;
                                break;
                            }
                        }

                        if (!hasRelationshipOfChartType)
                        {
                            relationshipType = "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
                            chartRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
                        }
                    }

                    // Scans for the relationship whose type is one of the chart types chosen above
                    // and whose id matches the frame's reference. The chart space is then looked
                    // up among the charts deserialized earlier, and the scan stops once one is
                    // found.
                    foreach (var workbookRelationship in workbookRelationships)
                    {
                        bool isChartReferenced =
                            ((workbookRelationship.RelationshipType == chartRelationshipType)
                          || (workbookRelationship.RelationshipType == relationshipType));
                        if (!isChartReferenced)
                        {
                            continue;
                        }
                        var thisRelId = workbookRelationship.Id;

                        if (thisRelId != relId.Id)
                        {
                            continue;
                        }

                        var manager = _partManager.ExcelDocumentManager;
                        if (manager.ProcessedChartPartRelIds == null)
                        {
                            // The set is created lazily on the document manager and is shared by
                            // every drawing part of the document.
                            manager.ProcessedChartPartRelIds = new System.Collections.Generic.HashSet<string>();
                        }

                        // Avoid processing the same chart more than once. The relId
                        // alone isn't enough since the relationship is stored within
                        // the active part.
                        string relIdKey = string.Format("{0}/{1}", package.Uri.ToString(), thisRelId);
                        // A key already in the set means this relationship was handled before. The
                        // scan moves on, and if nothing else matches, the chart is still created
                        // but without chart data.
                        if (false == manager.ProcessedChartPartRelIds.Add(relIdKey))
                        {
                            continue;
                        }

                        // The short part name of the target is the key of both deserialized chart
                        // dictionaries. Classic charts are tried first, and chartex charts only
                        // when no classic chart is found.
                        string chartPartUri = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetShortPartName(workbookRelationship.TargetUri);
                        var deserializedChartInfo = _partManager.ExcelDocumentManager.GetDeserializedChartInfo();

                        if (deserializedChartInfo != null)
                        {
                            if (!deserializedChartInfo.Charts.TryGetValue(chartPartUri, out ctChartSpace))
                            {
                                deserializedChartInfo.ChartsEx.TryGetValue(chartPartUri, out ctChartSpaceEx);
                            }
                        }

                        if (ctChartSpace != null)
                        {
                            break;
                        }

                        if (ctChartSpaceEx != null)
                        {
                            break;
                        }
                    }

                    // The round-trip data comes from whichever chart space was found; when neither
                    // was found it stays null and no InitializeFrom call is made.
                    var chart = new WorksheetChart
                    {
                        Excel2007GraphicalObjectContent = value,
                        Excel2007RoundTripData =
                                        ctChartSpace != null
                                            ? ctChartSpace.Excel2007ChartData
                                            :
                                        ctChartSpaceEx != null
                                            ? ctChartSpaceEx.Excel2007ChartData
                                            : null,
                        FPublished = value.FPublished,
                        Macro = value.Macro,
                        Name = GetNameValue(value.NvGraphicFramePr),
                        ShapeId = (uint)GetIdValue(value.NvGraphicFramePr).GetValueOrDefault(),
                        Visible = !GetHiddenValue(value.NvGraphicFramePr)
                    };

                    if (ctChartSpace != null)
                    {
                        chart.InitializeFrom(ctChartSpace, context.Sheet, _loadManager);
                    }
                    else
                    {
                        if (ctChartSpaceEx != null)
                        {
                            chart.InitializeFrom(ctChartSpaceEx, context.Sheet, _loadManager);
                        }
                    }

                    ApplyXfrm(chart, value.Xfrm);
                    context.Shapes.Add(chart);
                    return chart;
                }

                // A slicer cannot be shown as a shape, so a white rectangle with a green outline
                // and explanatory text stands in for it. The slicer name and the whole frame are
                // kept so that CreateCT_GraphicalObjectFrameForSlicer can rebuild the slicer frame
                // on save.
                var labelChart = value.Graphic.GraphicData.ContentByStrictElementName.FirstOrDefault(t => t.Item1 == "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer");
                if (labelChart != null)
                {
                    var slicer = labelChart.Item2 as CT_Slicer;
                    if (slicer == null || slicer.Name == null)
                    {
                        return null;
                    }

                    var shape = new RectangleShape()
                    {
                        SlicerName2007 = slicer.Name,
                        Slicer2007GraphicalObjectContent = value,
                        ShapeId = (uint)GetIdValue(value.NvGraphicFramePr).GetValueOrDefault(),
                        Fill = ShapeFill.FromColor(ColorsInternal.White),
                        Outline = ShapeOutline.FromColor(ColorsInternal.Green)
                    };
                    shape.Text = new FormattedText("This shape represents a slicer. Slicers can be used in at least Excel 2010.\r\n\r\nIf the shape was modified in an earlier version of Excel, or if the workbook was saved in Excel 2003 or earlier, the slicer cannot be used.");

                    ApplyXfrm(shape, value.Xfrm);

                    context.Shapes.Add(shape);
                    return shape;
                }

                return null;
            }

            /// <summary>
            /// The group's fill and transform are read from grpSpPr. Children are visited with a
            /// context whose collection is the group's own Shapes, so they are added to the group
            /// and not to the outer collection, and the group itself is appended after all its
            /// children.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_GroupShape(CT_GroupShape value, ShapeLoadContext context)
            {
                var shape = new WorksheetShapeGroup(true)
                {
                    Excel2007GraphicalObjectContent = value,
                    ShapeId = (uint)GetIdValue(value.NvGrpSpPr).GetValueOrDefault(),
                    Name = GetNameValue(value.NvGrpSpPr),
                    Visible = !GetHiddenValue(value.NvGrpSpPr)
                };

                if (value.GrpSpPr != null)
                {
                    if (value.GrpSpPr.Fill != null)
                    {
                        shape.Fill = value.GrpSpPr.Fill.Accept<Workbook, ShapeFill>(_fillCreator, context.Sheet.Workbook);
                    }

                    ApplyXfrm(shape, value.GrpSpPr.Xfrm);
                }

                var childContext = new ShapeLoadContext()
                {
                    Sheet = context.Sheet,
                    Shapes = shape.Shapes
                };

                // Children are visited in document order, which keeps their z-order in the group.
                value.Shapes.ForEach(s => s.Accept(this, childContext));
                context.Shapes.Add(shape);
                return shape;
            }

            /// <summary>
            /// The picture's image comes from the embed relationship of the active part; a picture
            /// whose image cannot be resolved produces no shape. Fill, outline and transform from
            /// spPr are applied the same way as for other shapes.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Picture(CT_Picture value, ShapeLoadContext context)
            {
                Core.ImageData imageData = null;

                if (value.BlipFill != null)
                {
                    var blip = value.BlipFill.Blip;
                    if (blip != null)
                    {
                        var manager = _partManager.ExcelDocumentManager;
                        if (blip.Link != null)
                        {
                            var imagePath = manager.GetRelationshipDataFromActivePart(blip.Link) as Uri;
                            if (imagePath != null)
                            {
                                Utilities.LoadImageFromUri(manager.LoadManager.Workbook, imagePath);
                            }
                        }

                        if (imageData == null && blip.Embed != null)
                        {
                            imageData = manager.GetRelationshipDataFromActivePart(blip.Embed) as Core.ImageData;
                        }

                        // Don't preserve the relationship id in case the image is later serialized
                        // as a 97 shape, we don't want to duplicate the ids.
                        blip.Embed = null;
                        blip.Link = null;
                    }
                }

                if (imageData == null)
                {
                    return null;
                }

                var image = new WorksheetImage(false)
                {
                    Excel2007GraphicalObjectContent = value,
                    FPublished = value.FPublished,
                    Macro = value.Macro,
                    Name = GetNameValue(value.NvPicPr),
                    ShapeId = (uint)GetIdValue(value.NvPicPr).GetValueOrDefault(),
                    Visible = !GetHiddenValue(value.NvPicPr)
                };

                // The image holder supplies both the image and the format it was stored in, so the
                // image can be saved back in that format.
                var imageHolder = imageData.GetImageHolder();
                ((IWorksheetImage)image).Image = imageHolder.Image;
                ((IWorksheetImage)image).PreferredFormat = imageHolder.PreferredFormat;

                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                    {
                        image.Fill = value.SpPr.Fill.Accept<Workbook, ShapeFill>(_fillCreator, context.Sheet.Workbook);
                    }

                    if (value.SpPr.Ln != null)
                    {
                        image.Outline = UpdateShapeOutline(image.Outline, value.SpPr.Ln, context);
                    }

                    ApplyXfrm(image, value.SpPr.Xfrm);
                }

                context.Shapes.Add(image);
                return image;
            }

            /// <summary>
            /// Text is built before the style is applied, and the style's font color is passed in
            /// so every run starts with it. UseCxnShapePropertiesElement is cleared so the shape is
            /// saved back as sp. As with connectors, explicit spPr fill and outline override the
            /// style colors.
            /// </summary>
            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Shape(CT_Shape value, ShapeLoadContext context)
            {
                WorksheetShape shape;
                if (value.SpPr != null && value.SpPr.Geom != null)
                {
                    shape = value.SpPr.Geom.Accept(ShapeTypeCreator.Instance, false);
                }
                else
                {
                    shape = new UnknownShape();
                }

                shape.Excel2007GraphicalObjectContent = value;
                shape.Macro = value.Macro;
                shape.Textlink = value.Textlink;
                shape.FLocksText = value.FLocksText;
                shape.FPublished = value.FPublished;
                shape.Name = GetNameValue(value.NvSpPr);
                shape.ShapeId = (uint)GetIdValue(value.NvSpPr).GetValueOrDefault();
                shape.Visible = !GetHiddenValue(value.NvSpPr);

                var wsWithText = (shape as WorksheetShapeWithText);
                if (wsWithText != null)
                {
                    wsWithText.Text = CreateFormattedText(value.TxBody, GetStyleFontColor(value));
                }

                shape.UseCxnShapePropertiesElement = false;
                ApplyStyle(shape, value.Style, context);

                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                    {
                        shape.Fill = value.SpPr.Fill.Accept<Workbook, ShapeFill>(_fillCreator, context.Sheet.Workbook);
                    }

                    if (value.SpPr.Ln != null)
                    {
                        shape.Outline = UpdateShapeOutline(shape.Outline, value.SpPr.Ln, context);
                    }

                    ApplyXfrm(shape, value.SpPr.Xfrm);
                }

                context.Shapes.Add(shape);
                return shape;
            }

            /// <summary>
            /// Theme style references give the starting fill and outline. The fillRef color is used
            /// unless its index means no background (0 or 1000), and the lnRef color becomes a
            /// solid outline. With no style, nothing changes.
            /// </summary>
            private void ApplyStyle(WorksheetShape shape, CT_ShapeStyle style, ShapeLoadContext context)
            {
                if (style == null)
                {
                    return;
                }

                if (style.FillRef != null && style.FillRef.Color != null && (style.FillRef.Idx != StyleMatrixIndexNoBackground && style.FillRef.Idx != StyleMatrixIndexNoBackground2))
                {
                    shape.Fill = new ShapeFillSolid(XlsxUtilities.ToWorkbookColorInfo(style.FillRef.Color, context.Sheet.Workbook));
                }
                if (style.LnRef != null && style.LnRef.Color != null)
                {
                    shape.Outline = new ShapeOutlineSolid(XlsxUtilities.ToWorkbookColorInfo(style.LnRef.Color, context.Sheet.Workbook));
                }
            }

            /// <summary>
            /// Rotation is converted to degrees and the flips are copied; the load manager records
            /// the transform for later positioning. A missing transform leaves the shape unchanged.
            /// </summary>
            private void ApplyXfrm(WorksheetShape shape, CT_Transform2D transform)
            {
                if (transform == null)
                {
                    return;
                }

                shape.Rotation = transform.GetRotationResolved().ToDegrees();
                shape.FlippedHorizontally = transform.GetHorizontalFlipResolved();
                shape.FlippedVertically = transform.GetVerticalFlipResolved();

                _loadManager.SetShapeTransform(shape, transform);
            }

            /// <summary>
            /// Same as the shape overload, but for group transforms, which also carry child offset
            /// and extent that the load manager records.
            /// </summary>
            private void ApplyXfrm(WorksheetShapeGroup shape, CT_GroupTransform2D transform)
            {
                if (transform == null)
                {
                    return;
                }

                shape.Rotation = transform.GetRotationResolved().ToDegrees();
                shape.FlippedHorizontally = transform.GetHorizontalFlipResolved();
                shape.FlippedVertically = transform.GetVerticalFlipResolved();

                _loadManager.SetShapeTransform(shape, transform);
            }

            /// <summary>
            /// Returns null when there is no text body or it has no paragraphs. The body properties
            /// are kept for round-tripping and reused by CreateCT_TextBody. Vertical alignment
            /// comes from the body anchor, and horizontal alignment from the level-one list style.
            /// </summary>
            private FormattedText CreateFormattedText(CT_TextBody textBody, WorkbookColorInfo styleFontColor)
            {
                if (textBody == null || textBody.P.Count == 0)
                {
                    return null;
                }

                var manager = _partManager.ExcelDocumentManager;
                var workbook = manager.Workbook;
                var runCreator = new RunCreator(_partManager, styleFontColor);

                var result = new FormattedText()
                {
                    RoundTrip2007Properties = textBody.BodyProperties
                };

                if (textBody.BodyProperties != null)
                {
                    if (textBody.BodyProperties.Anchor.HasValue)
                    {
                        result.VerticalAlignment = textBody.BodyProperties.Anchor.Value.ToVerticalTextAlignment();
                    }
                }

                var lstStyle = textBody.LstStyle != null ? textBody.LstStyle.Lvl1pPr : null;
                var defaultFontProperties = lstStyle != null ? lstStyle.DefRPr as CT_TextCharacterProperties : null;
                if (lstStyle != null)
                {
                    if (lstStyle.Algn.HasValue)
                    {
                        result.HorizontalAlignment = lstStyle.Algn.Value.ToHorizontalTextAlignment();
                    }
                }

                IWorkbookFontDefaultsResolver added1 = null;

                // The level-one default run properties act as font defaults only when the context
                // stack has no font resolver yet. RunCreator looks the resolver up for every run,
                // so it must be pushed before the paragraph loop and removed afterwards.
                if (defaultFontProperties != null)
                {
                    var existingFontResolver = _partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>();

                    // if there is no default resolver in the stack it will
                    // only have an affect in the absence of one on the documentmanager.
                    if (existingFontResolver == null)
                    {
                        added1 = new DefRprFontResolver(defaultFontProperties, workbook);
                        _partManager.ContextStack.Push(added1);
                    }
                }

                foreach (var p in textBody.P)
                {
                    // Each paragraph starts empty; RunCreator appends each run's text, so run
                    // positions are known as they are added.
                    var paragraph = result.Paragraphs.Add(string.Empty);

                    if (p.PPr != null)
                    {
                        if (p.PPr.Algn.HasValue)
                        {
                            paragraph.Alignment = p.PPr.Algn.Value.ToHorizontalTextAlignment();
                        }
                    }

                    p.R.ForEach(r => r.Accept(runCreator, paragraph));
                }

                if (added1 != null)
                    _partManager.ContextStack.Remove(added1);

                return result;
            }

            /// <summary>
            /// Reads the hidden flag; a missing block or cNvPr counts as not hidden, so such shapes
            /// load visible.
            /// </summary>
            public static bool GetHiddenValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                {
                    return false;
                }

                if (nonVisual.CNvPr == null)
                {
                    return false;
                }

                return nonVisual.CNvPr.Hidden;
            }

            /// <summary>
            /// Returns the drawing id, or null when the non-visual block or its cNvPr is missing.
            /// </summary>
            public static ST_DrawingElementId? GetIdValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                {
                    return null;
                }

                if (nonVisual.CNvPr == null)
                {
                    return null;
                }

                return nonVisual.CNvPr.Id;
            }

            /// <summary>
            /// Returns the drawing name, or null when either level is missing; a null name makes
            /// the save generate one from the id.
            /// </summary>
            public static string GetNameValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                {
                    return null;
                }

                if (nonVisual.CNvPr == null)
                {
                    return null;
                }

                return nonVisual.CNvPr.Name;
            }

            /// <summary>
            /// Returns the fontRef color of the shape style, or null when there is no style, font
            /// reference or color; a non-null result becomes each run's starting font color.
            /// </summary>
            private WorkbookColorInfo GetStyleFontColor(CT_Shape shape)
            {
                var style = shape.Style;
                if (style == null)
                {
                    return null;
                }
                var fontReference = style.FontRef;
                if (fontReference == null || fontReference.Color == null)
                {
                    return null;
                }
                return XlsxUtilities.ToWorkbookColorInfo(fontReference.Color, _partManager.ExcelDocumentManager.Workbook);
            }

            /// <summary>
            /// A line fill replaces the outline: solid gives a solid outline, noFill gives null.
            /// Without a line fill, the outline from the style is kept. Width and head and tail
            /// ends are then applied to it, and a null outline is returned as is.
            /// </summary>
            private ShapeOutline UpdateShapeOutline(ShapeOutline outline, CT_LineProperties lineProperties, ShapeLoadContext context)
            {
                if (lineProperties != null)
                {
                    if (lineProperties.Fill != null)
                    {
                        outline = lineProperties.Fill.Accept(ShapeOutlineCreator.Instance, context.Sheet.Workbook);
                    }

                    if (outline == null)
                    {
                        return null;
                    }

                    if (lineProperties.W.HasValue)
                    {
                        outline.WidthInternal = (int)lineProperties.W.Value;
                    }

                    outline.HeadEndProperties = lineProperties.HeadEnd;
                    outline.TailEndProperties = lineProperties.TailEnd;
                }

                return outline;
            }

            /// <summary>
            /// Converts each a:r element into a formatting run appended to the paragraph. Each run
            /// starts at the paragraph's current text length: runs "Hi" and " there" start at 0 and
            /// 2.
            /// </summary>
            private class RunCreator : IEG_TextRunVisitor<FormattedTextParagraph, FormattedTextRun>
            {
                private readonly ObjectModelDrawingPartManager _partManager;
                private readonly WorkbookColorInfo _styleFontColor;
                private readonly Workbook _workbook;

                public RunCreator(ObjectModelDrawingPartManager partManager, WorkbookColorInfo styleFontColor)
                {
                    _partManager = partManager;
                    _styleFontColor = styleFontColor;
                    _workbook = _partManager.ExcelDocumentManager.Workbook;
                }

                FormattedTextRun IEG_TextRunVisitor<FormattedTextParagraph, FormattedTextRun>.VisitCT_RegularTextRun(CT_RegularTextRun value, FormattedTextParagraph paragraph)
                {
                    var run = new FormattedTextRun(paragraph, paragraph.UnformattedString.Length)
                    {
                        RoundTrip2007Properties = value.RPr
                    };
                    paragraph.AddFormattingRun(run);
                    paragraph.UnformattedString += value.T;

                    var fontDefaultsResolver = _partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>();
                    // The style font color is set on the proxy before its data is resolved, so an
                    // explicit fill in rPr still overrides it.
                    var fontProxy = run.GetFontInternal(_workbook);
                    if (_styleFontColor != null)
                    {
                        fontProxy.ColorInfo = _styleFontColor;
                    }

                    var fontData = fontProxy.Element.ResolvedFontData(fontDefaultsResolver);
                    var properties = value.RPr;
                    if (properties != null)
                    {
                        if (properties.Sz.HasValue)
                        {
                            // Converts hundredths of a point to twips, rounding any fraction up:
                            // sz 1100 gives 220 twips and sz 1050 gives 210.
                            fontData.Height = (int)Math.Ceiling((double)(properties.Sz.Value / 100f * 20f));
                        }

                        if (properties.B.HasValue)
                        {
                            fontData.Bold = XlsxUtilities.ToExcelDefaultableBoolean(properties.B.Value);
                        }

                        if (properties.Baseline.HasValue)
                        {
                            // The save constants double as thresholds: baseline 40 gives
                            // superscript, -30 gives subscript, and 10 clears both.
                            if ((double)properties.Baseline.Value >= SuperscriptBaseline)
                            {
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Superscript;
                            }
                            else if ((double)properties.Baseline.Value <= SubscriptBaseline)
                            {
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Subscript;
                            }
                            else
                            {
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None;
                            }
                        }

                        if (properties.Fill != null)
                        {
                            fontData.ColorInfo = XlsxUtilities.ToWorkbookColorInfo(properties.Fill, _workbook);
                        }

                        if (properties.I.HasValue)
                        {
                            fontData.Italic = XlsxUtilities.ToExcelDefaultableBoolean(properties.I.Value);
                        }

                        if (properties.U.HasValue)
                        {
                            fontData.UnderlineStyle = XlsxUtilities.ToFontUnderlineStyle(properties.U.Value);
                        }

                        if (properties.Strike.HasValue)
                        {
                            // Every strike type except noStrike, single or double alike, maps to
                            // True.
                            fontData.Strikeout = properties.Strike.Value == ST_TextStrikeType.noStrike
                                ? ExcelDefaultableBoolean.False
                                : ExcelDefaultableBoolean.True;
                        }

                        if (properties.Latin != null && properties.Latin.Typeface != null)
                        {
                            fontData.Name = properties.Latin.Typeface;
                        }
                    }

                    // Writes the resolved and overridden font data back to the run through its
                    // proxy.
                    fontProxy.SetFontFormatting(fontData);
                    return run;
                }
            }

            /// <summary>
            /// Turns a DrawingML fill into a shape fill. A blip fill becomes an image fill from the
            /// embed relationship. A solid fill becomes a solid fill. Group fill, no fill, a solid
            /// fill without a color and an unresolvable image all yield null.
            /// </summary>
            private class ShapeFillCreator : IEG_FillPropertiesVisitor<Workbook, ShapeFill>
            {
                private readonly ShapeLoader _owner;

                public ShapeFillCreator(ShapeLoader owner)
                {
                    _owner = owner;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, Workbook workbook)
                {
                    if (value.Blip != null && value.Blip.Embed != null)
                    {
                        var imageData = _owner._loadManager.DocumentManager.GetRelationshipDataFromActivePart(value.Blip.Embed) as Core.ImageData;

                        if (imageData != null)
                        {
                            return new ShapeFillImage(imageData);
                        }
                    }

                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
                {
                    if (value.Value == null)
                    {
                        return null;
                    }

                    return new ShapeFillSolid(XlsxUtilities.ToWorkbookColorInfo(value.Value, workbook));
                }
            }

            /// <summary>
            /// Turns a line fill into an outline; noFill and a colorless solid fill give null,
            /// which UpdateShapeOutline returns as no outline.
            /// </summary>
            private class ShapeOutlineCreator : IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>
            {
                public static readonly ShapeOutlineCreator Instance = new ShapeOutlineCreator();

                private ShapeOutlineCreator()
                {
                }

                ShapeOutline IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeOutline IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
                {
                    if (value.Value == null)
                    {
                        return null;
                    }

                    return new ShapeOutlineSolid(XlsxUtilities.ToWorkbookColorInfo(value.Value, workbook));
                }
            }

            /// <summary>
            /// Chooses the shape class from the geometry. Custom geometry becomes an UnknownShape
            /// that keeps it. A preset maps to a predefined shape when the converted value is
            /// defined in PredefinedShapeType. Otherwise an UnknownShape records the converted type
            /// and the original preset.
            /// </summary>
            private class ShapeTypeCreator : IEG_GeometryVisitor<bool, WorksheetShape>
            {
                public static readonly ShapeTypeCreator Instance = new ShapeTypeCreator();

                private ShapeTypeCreator()
                {
                }

                WorksheetShape IEG_GeometryVisitor<bool, WorksheetShape>.VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, bool argument)
                {
                    var shape = new UnknownShape();
                    shape.CustomGeometry2D = value;
                    return shape;
                }

                WorksheetShape IEG_GeometryVisitor<bool, WorksheetShape>.VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, bool argument)
                {
                    var shapeType = WorksheetShape.ConvertShapeType(value.Prst);
                    if (shapeType.HasValue)
                    {
                        var type = shapeType.Value;
                        if (Enum.IsDefined(typeof(PredefinedShapeType), (PredefinedShapeType)type))
                        {
                            return WorksheetShape.CreatePredefinedShape((PredefinedShapeType)type);
                        }
                    }

                    var shape = new UnknownShape();
                    shape.SetType(shapeType, value.Prst);
                    return shape;
                }
            }
        }

        /// <summary>
        /// Pairs a shape's sequential save id with the name that will be written. An unnamed shape
        /// gets a localized category word plus the id: the resource string for images, groups or
        /// other shapes, followed by " 3" for id 3.
        /// </summary>
        private class ShapeIdentity
        {
            public ShapeIdentity(WorksheetShape shape, uint id)
            {
                Id = id;
                Name = shape.Name ?? NameFromId(shape, id);
            }

            public readonly uint Id;
            public readonly string Name;

            private static string NameFromId(WorksheetShape shape, uint id)
            {
                string category;
                if (shape is WorksheetImage)
                {
                    category = "WorksheetShapeSerialization_ImageName";
                }
                else if (shape is WorksheetShapeGroup)
                {
                    category = "WorksheetShapeSerialization_GroupName";
                }
                else
                {
                    category = "WorksheetShapeSerialization_ShapeName";
                }
                return string.Format("{0} {1}", Utilities.GetString(category), id);
            }
        }

        /// <summary>
        /// Tells a visitor which sheet supplies the workbook and which collection receives the
        /// shapes it creates.
        /// </summary>
        private class ShapeLoadContext
        {
            public ICollection<WorksheetShape> Shapes;
            public Sheet Sheet;
        }

        #region ChartEx Helpers

        /// <summary>
        /// Opens mc:AlternateContent and an mc:Choice that requires the chartex namespace matching
        /// the chart type, and declares that namespace. Both elements are left open;
        /// SaveTwoCellAnchorElement closes the choice after writing the chart frame.
        /// </summary>
        private void WriteAlternateContentElement_ChartEx(string namespaceName)
        {
            MarkupCompatibility2006.WriteAlternateContentElement(this);
            XmlNamespaceDefinitionBase chartNamespaceDefinition = null;
            string localNameAlias = null;
            switch (namespaceName)
            {
                case "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex":
                    chartNamespaceDefinition = DrawingMLChartEx2015_9_8.Instance;
                    localNameAlias = "cx1";
                    break;
                case "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex":
                    chartNamespaceDefinition = DrawingMLChartEx2015_10_21.Instance;
                    localNameAlias = "cx2";
                    break;
                case "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex":
                    chartNamespaceDefinition = DrawingMLChartEx2016_5_10.Instance;
                    localNameAlias = "cx4";
                    break;
                default:
                    break;
            }

            MarkupCompatibility2006.WriteChoiceElement(this, localNameAlias);
            XmlWriteManager.WriteNamespaceDeclaration(chartNamespaceDefinition, false);
        }

        /// <summary>
        /// Writes an mc:Fallback holding a plain rectangle with a white fill, a green 1-EMU outline
        /// and clipped text, for readers that do not support chartex. The text is two localized
        /// lines separated by two line breaks, each at 11 pt (sz 1100). The fallback element is
        /// closed before returning.
        /// </summary>
        private void WriteFallbackElement_ChartEx()
        {
            var writer = XmlWriteManager;

            MarkupCompatibility2006.WriteFallbackElement(this);
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/sp", "xdr");
                writer.WriteAttribute("macro", string.Empty);
                writer.WriteAttribute("textlink", string.Empty);
                {
                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/nvSpPr", "xdr");
                    {
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cNvPr", "xdr");
                        {
                            writer.WriteAttribute("id", "0");
                            writer.WriteAttribute("name", string.Empty);
                        }
                        writer.WriteEndElement();
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cNvSpPr", "xdr");
                        {
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/spLocks", "a");
                            {
                                writer.WriteAttribute("noTextEdit", "1");
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/spPr", "xdr");
                    {
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", "a");
                        {
                            writer.WriteAttribute("prst", "rect");
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
                            {
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();

                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/solidFill", "a");
                        {
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstClr", "a");
                            {
                                writer.WriteAttribute("val", "white");
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/ln", "a");
                        {
                            writer.WriteAttribute("w", "1");
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/solidFill", "a");
                            {
                                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstClr", "a");
                                {
                                    writer.WriteAttribute("val", "green");
                                }
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();


                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/txBody", "xdr");
                    {
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", "a");
                        {
                            writer.WriteAttribute("vertOverflow", "clip");
                            writer.WriteAttribute("horzOverflow", "clip");
                        }
                        writer.WriteEndElement();
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", "a");
                        {
                        }
                        writer.WriteEndElement();
                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/p", "a");
                        {
                            // Writes one text run with a fixed language and size around the given
                            // text.
                            Action<string> runAction = (string text) =>
                                {

                                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/r", "a");
                                    {
                                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/rPr", "a");
                                        {
                                            writer.WriteAttribute("lang",
                                                                  "en-US");
                                            writer.WriteAttribute("sz",
                                                                  "1100");
                                        }
                                        writer.WriteEndElement();
                                        writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/t", "a");
                                        writer.WriteValue(text);
                                        writer.WriteEndElement();
                                    }
                                    writer.WriteEndElement();
                                };
                            var line1Text = Utilities.GetString("LD_Fallback_ChartEx_Line1");
                            runAction(line1Text);
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/br");
                            writer.WriteEndElement();
                            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/br");
                            writer.WriteEndElement();
                            var line2Text = Utilities.GetString("LD_Fallback_ChartEx_Line2");
                            runAction(line2Text);
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// Assumes the part is managed by an ObjectModelExcelDocumentManager; the cast fails for
        /// any other document manager.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #region Save

        /// <summary>
        /// Writes an absoluteAnchor: pos and ext from the shape's bounds, then the object,
        /// clientData and the closing tag. The object is written only after its asynchronous build
        /// completes, which keeps the element order inside the anchor.
        /// </summary>
        private WorkItem SaveAbsoluteAnchorElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteAbsoluteAnchorElement(this);

            SavePosElement(shape);
            SaveExtElement(shape);

            return CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
            {
                DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                SaveClientDataElement(shape);
                XmlWriteManager.WriteEndElement();
            });
        }

        /// <summary>
        /// Writes the clientData flags read by LoadAnchorEndElement on the next load.
        /// </summary>
        private void SaveClientDataElement(WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteClientDataElement(this, shape.FLocksWithSheet, shape.FPrintsWithSheet);
            XmlWriteManager.WriteEndElement();
        }

        private void SaveColElement(int colValue)
        {
            DrawingMLSpreadsheetDrawing.WriteColElement(this, colValue);
            XmlWriteManager.WriteEndElement();
        }

        private void SaveColOffElement(long colOffset)
        {
            DrawingMLSpreadsheetDrawing.WriteColOffElement(this, (ST_Coordinate)colOffset);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The extent is the bounds size converted from twips to EMUs: a 2880-twip width becomes
        /// 1828800 EMUs.
        /// </summary>
        private void SaveExtElement(WorksheetShape shape)
        {
            var bounds = shape.GetBoundsInTwips();
            DrawingMLSpreadsheetDrawing.WriteExtElement(
                this,
                new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Width)),
                new ST_PositiveCoordinate((long)Utilities.TwipsToEMU(bounds.Height)));
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The from marker uses the top-left cell and the shape's percentage position inside that
        /// cell.
        /// </summary>
        private void SaveFromElement(WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteFromElement(this);
            SaveToOrFromChildElements(shape.TopLeftCornerCell, shape.TopLeftCornerPosition);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a oneCellAnchor: the from marker and the extent, then the object, clientData and
        /// the closing tag.
        /// </summary>
        private WorkItem SaveOneCellAnchorElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteOneCellAnchorElement(this);

            SaveFromElement(shape);
            SaveExtElement(shape);

            return CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
            {
                DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                SaveClientDataElement(shape);
                XmlWriteManager.WriteEndElement();
            });
        }

        /// <summary>
        /// The position is the bounds origin converted from twips to EMUs.
        /// </summary>
        private void SavePosElement(WorksheetShape shape)
        {
            var bounds = shape.GetBoundsInTwips();
            DrawingMLSpreadsheetDrawing.WritePosElement(
                this,
                (ST_Coordinate)(long)Utilities.TwipsToEMU(bounds.X),
                (ST_Coordinate)(long)Utilities.TwipsToEMU(bounds.Y));
            XmlWriteManager.WriteEndElement();
        }

        private void SaveRowElement(int rowValue)
        {
            DrawingMLSpreadsheetDrawing.WriteRowElement(this, rowValue);
            XmlWriteManager.WriteEndElement();
        }

        private void SaveRowOffElement(long rowOffset)
        {
            DrawingMLSpreadsheetDrawing.WriteRowOffElement(this, (ST_Coordinate)rowOffset);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The to marker uses the bottom-right cell and the shape's percentage position inside that
        /// cell.
        /// </summary>
        private void SaveToElement(WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteToElement(this);
            SaveToOrFromChildElements(shape.BottomRightCornerCell, shape.BottomRightCornerPosition);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes col, colOff, row and rowOff in that order, the child order of an anchor marker.
        /// Offsets come from GetOffsetsInCell.
        /// </summary>
        private void SaveToOrFromChildElements(WorksheetCell cell, PointF position)
        {
            long colOffsetEmus, rowOffsetEmus;
            GetOffsetsInCell(cell, position, out colOffsetEmus, out rowOffsetEmus);

            SaveColElement(cell.ColumnIndex);
            SaveColOffElement(colOffsetEmus);
            SaveRowElement(cell.RowIndex);
            SaveRowOffElement(rowOffsetEmus);
        }

        /// <summary>
        /// Writes a twoCellAnchor whose editAs comes from the positioning mode, then the from and
        /// to markers. A chartex chart is wrapped as AlternateContent: the choice holds the frame,
        /// the fallback a placeholder rectangle. Any other shape writes its object directly,
        /// followed by clientData and the closing tag.
        /// </summary>
        private WorkItem SaveTwoCellAnchorElement(
            WorkbookSaveManagerExcel2007 saveManager,
            WorksheetShape shape)
        {
            DrawingMLSpreadsheetDrawing.WriteTwoCellAnchorElement(this, shape.PositioningMode.ToST_EditAs());

            SaveFromElement(shape);
            SaveToElement(shape);

            var chart = shape as WorksheetChart;
            var isChartEx = chart != null && WorksheetChart.IsChartEx(chart.ChartType);
            if (isChartEx)
            {
                var chartNamespaceName = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.ChartExUtils.GetNamespaceName(chart.ChartType);
                WriteAlternateContentElement_ChartEx(chartNamespaceName);
                // We want the fallback to come after the alternate content
                return CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
                {
                    DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());

                    // This closes the mc:Choice. The fallback closes itself, the next call closes
                    // mc:AlternateContent, and clientData and the anchor's closing tag follow.
                    XmlWriteManager.WriteEndElement();
                    WriteFallbackElement_ChartEx();
                    XmlWriteManager.WriteEndElement();

                    SaveClientDataElement(shape);
                    XmlWriteManager.WriteEndElement();
                });
            }
            return CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
                {
                    DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                    SaveClientDataElement(shape);
                    XmlWriteManager.WriteEndElement();
                });

        }

        #endregion // Save
    }
}
