/*
 * Static WPF helpers for an application that may run in a browser or on the desktop. They cover
 * navigation-based modal pages and window dialogs, reading streams and images from the compiled
 * resources, copying property values between objects by reflection, choosing report and template
 * folders, and pumping the dispatcher. The three copy methods share the binding flags and the two
 * exclusion arrays, so one edit changes all of them. The folder methods read the public static
 * ApplicationType on every call. DoEvents ends its nested frame through the shared
 * exitFrameCallback.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Color = System.Windows.Media.Color;
using System.Windows.Interop;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows.Resources;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    public class DPApplication
    {
        //应用程序类型
        public static DPApplicationType ApplicationType = DPApplicationType.DPPlusDeskTop;
        /// <summary>
        /// Only public instance properties are read, so static and non-public properties are never
        /// copied.
        /// </summary>
        private static BindingFlags flags = BindingFlags.Public | BindingFlags.Instance |
                    BindingFlags.GetProperty | BindingFlags.SetProperty;

        //Control中不需要复制的属性名称列表
        private static string[] excludePropertyNames = { 
                                                                                "Child",   //这样copy会引起contrl被重新加载，看起来就是控件递归
                                                                                "Content",//这样copy会引起contrl被重新加载，看起来就是控件递归
                                                                                "TabIndex",// TabIndex导致copy出来的item无法被选中
                                                                                "Resources", //这样copy在复制style中的自定义参数时会复制错误
                                                                                "DataContext", 
                                                                                "BindingGroup", 
                                                                                "Language", 
                                                                                "OverridesDefaultStyle",
                                                                                "InputScope",
                                                                                "Uid"
                                                                            };
        //当源目标属性类型不一致时，不需要复制的属性名称列表
        private static string[] excludePropertyNamesWhenDifferentType = { 
                                                                                                "Template", 
                                                                                                "FocusVisualStyle", 
                                                                                                "Style" 
                                                                                           };

        //退出帧的回调函数
        private static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// ShowDialog uses this to choose between disabling the main window and setting it as the
        /// dialog's owner.
        /// </summary>
        public static bool IsBrowserApplication
        {
            get
            {
                return BrowserInteropHelper.IsBrowserHosted;
            }
        }

        /// <summary>
        /// Walks the logical Parent chain, not the visual tree, starting with element itself. It
        /// returns null when the chain ends without a Page, for example when element sits directly
        /// in a Window, is not yet parented, or is null.
        /// </summary>
        public static Page GetHostPage(FrameworkElement element)
        {
            FrameworkElement host = element;

            while (host != null)
            {
                if (host is Page)
                {
                    return host as Page;
                }

                host = host.Parent as FrameworkElement;
            }
            return null;
        }

        /// <summary>
        /// The child's background is a live 80%-opacity VisualBrush of host, so the previous page
        /// shows through behind the child. RemoveFromJournal keeps the child out of back history
        /// once it returns. The wait cursor covers only the Navigate call.
        /// </summary>
        public static void ShowModalPage(Page host, PageFunction<DialogData> child, ReturnEventHandler<DialogData> returnEvent)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            child.Background = new VisualBrush(host)
            {
                Opacity = 0.8
            };
            child.RemoveFromJournal = true;

            if (returnEvent != null)
            {
                child.Return += returnEvent;
            }

            host.NavigationService.Navigate(child);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Does nothing when element is not inside a Page. Without a handler it falls back to the
        /// Page overload; with one, it navigates to an IntermediatePage that carries child and
        /// returnEvent.
        /// </summary>
        public static void ShowModalPage(FrameworkElement element, PageFunction<DialogData> child, ReturnEventHandler<DialogData> returnEvent)
        {
            Page host = GetHostPage(element);

            if (host == null)
            {
                return;
            }

            if (returnEvent == null)
            {
                //看上去不需要模式窗口的用法
                ShowModalPage(host, child, null);
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            IntermediatePage intermediate = new IntermediatePage();
            intermediate.ChildPage = child;
            intermediate.ReturnEvent = returnEvent;
            // Full opacity here, unlike the 0.8 used when navigating straight to the child.
            intermediate.Background = new VisualBrush(host)
            {
                Opacity = 1
            };

            //入栈点无效
            intermediate.RemoveFromJournal = true;
            host.NavigationService.Navigate(intermediate);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Same steps as the Page overload, but the navigation runs through the window's own
        /// NavigationService.
        /// </summary>
        public static void ShowModalPage(NavigationWindow host, PageFunction<DialogData> child, ReturnEventHandler<DialogData> returnEvent)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            child.Background = new VisualBrush(host)
            {
                Opacity = 0.8
            };
            child.RemoveFromJournal = true;

            if (returnEvent != null)
            {
                child.Return += returnEvent;
            }

            host.NavigationService.Navigate(child);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Shows dlg modally and returns its DialogResult, or null when dlg is null. Topmost and,
        /// in the browser, the main window's IsEnabled are restored afterwards, also when
        /// ShowDialog throws.
        /// </summary>
        public static Nullable<bool> ShowDialog(Window dlg)
        {
            if (dlg == null)
            {
                return null;
            }
            // Stays empty unless the browser branch disables the main window, so the finally block
            // restores IsEnabled only when it was actually changed.
            Nullable<bool> enabled = new Nullable<bool>();

            bool isTopMost = dlg.Topmost;
            //非IE状态下，必须禁制主窗口；否则，ShowDialog将会报异常
            if (IsBrowserApplication) //浏览器模式弹出子窗口
            {
                if (Application.Current != null)
                {
                    enabled = Application.Current.MainWindow.IsEnabled;
                    Application.Current.MainWindow.IsEnabled = false;
                }
                dlg.Topmost = true;
            }
            else //沙箱模式下弹出子窗口
            {
                if (Application.Current != null)
                {
                    // On the desktop the main window becomes the owner, which gives CenterOwner
                    // below something to centre on. In the browser branch no owner is set and
                    // Topmost is forced instead.
                    dlg.Owner = Application.Current.MainWindow;
                }
            }

            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            //在非IE模式下调用ShowDialog会报异常：不支持需要model window的调用
            Nullable<bool> retValue;
            try
            {
                retValue = dlg.ShowDialog();
            }
            finally
            {
                if (enabled.HasValue)
                {
                    Application.Current.MainWindow.IsEnabled = enabled.Value;
                }

                dlg.Topmost = isTopMost;
            }

            return retValue;
        }

        /// <summary>
        /// Returns 0 for a missing file and also for a null or malformed path, because File.Exists
        /// returns false for these. A caller cannot tell an empty file from an absent one.
        /// </summary>
        public static long GetFileSize(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return 0;
            }

            FileInfo myFileInfo = new FileInfo(filePath);

            return myFileInfo.Length;
        }

        /// <summary>
        /// 获取文件资源流
        /// </summary>
        /// <param name="uriString">Uri.ToString</param>
        public static Stream GetResourceStream(string uriString)
        {
            // uriString must be a relative pack-style URI such as "Images/logo.png"; an absolute
            // string makes the Uri constructor throw. Any failure, including a missing resource,
            // is passed to ExceptionHandler, and null is returned only if that call returns.
            try
            {
                Uri resourceUri = new Uri(uriString, UriKind.Relative);
                StreamResourceInfo streamInfo = Application.GetResourceStream(resourceUri);
                return streamInfo.Stream;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
            return null;
        }

        /// <summary>
        /// 原理：使用反射的方法来获得g.resource，然后再在g.resource的数组中找到你所需要的资源。
        /// </summary>
        public static Stream GetDictionaryEntryStream(string dicEntryKeyName, Assembly asmb)
        {
            // WPF stores compiled resource items in a manifest resource named after the assembly's
            // simple name plus ".g", so an assembly "Foo" is read from "Foo.g".
            ResourceManager resourceManager = new ResourceManager(asmb.GetName().Name + ".g", asmb);

            // createIfNotExists and tryParents are both true, so a culture without its own set
            // falls back to the neutral resources.
            ResourceSet resourceSet = resourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);

            IEnumerable<DictionaryEntry> list = resourceSet.Cast<DictionaryEntry>();

            if (list == null)
            {
                return null;
            }

            // g.resources keys are stored as lower-case paths. The case-insensitive comparison
            // lets callers pass "Images/Logo.png" and still match "images/logo.png".
            IEnumerable<Object> enumerable = list.Where(p => { return p.Key.ToString().Equals(dicEntryKeyName, StringComparison.CurrentCultureIgnoreCase); })
                .Select(p => p.Value);

            // Only the first match is used. A match whose value is not a Stream gives null, the
            // same as no match.
            return enumerable.FirstOrDefault() as Stream;
        }

        public static ImageSource ConvertDictionaryEntryToImageSource(string dicEntryKeyName, Assembly asmb)
        {
            Stream stream = GetDictionaryEntryStream(dicEntryKeyName, asmb);

            return GetImageFromStream(stream);
        }

        /// <summary>
        /// ImageSourceConverter decodes from the stream's current position. A null stream gives
        /// null instead of an exception.
        /// </summary>
        public static ImageSource GetImageFromStream(Stream strm)
        {
            if (strm != null)
            {
                ImageSourceConverter c = new ImageSourceConverter();
                return (ImageSource)c.ConvertFrom(strm);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the entry is missing or is not a stream, so callers must check before
        /// assigning the brush.
        /// </summary>
        public static ImageBrush ConvertDictionaryEntryToImageBrush(string dicEntryKeyName, Assembly asmb)
        {
            ImageSource imgSrc = ConvertDictionaryEntryToImageSource(dicEntryKeyName, asmb);

            if (imgSrc != null)
            {
                return new ImageBrush()
                {
                    ImageSource = imgSrc
                };
            }

            return null;
        }

        #region 从原始list box中获得选中的item

        /// <summary>
        /// Returns null when nothing is selected or when containers are not yet generated, for
        /// example before the first layout pass.
        /// </summary>
        public static ListBoxItem GetSelectedListBoxItem(ListBox lst)
        {
            if (lst.SelectedItem == null)
            {
                return null;
            }

            if (lst.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }

            // ContainerFromItem also gives null when the selected item has no realised container,
            // such as an item virtualised out of view.
            return lst.ItemContainerGenerator.ContainerFromItem(lst.SelectedItem) as ListBoxItem;
        }

        #endregion

        #region 获取ListBoxItem的区域

        /// <summary>
        /// PointToScreen maps the item's top-left corner to screen coordinates. It throws when the
        /// item is not connected to a presentation source, so the item must be on screen. The size
        /// is taken from ActualWidth and ActualHeight.
        /// </summary>
        public static Rect GetListBoxItemScreenRect(ListBoxItem lstItem)
        {
            // Convert the list item locationt to screen coordinates
            Point position = lstItem.PointToScreen(new Point(0, 0));
            return new Rect(position.X, position.Y, lstItem.ActualWidth, lstItem.ActualHeight);
        }

        /// <summary>
        /// Makes a round trip through screen coordinates to express the item's top-left corner in
        /// relativeTo's space, so both visuals must be shown. An item whose corner is 50 points
        /// right of relativeTo's origin gets X = 50.
        /// </summary>
        public static Rect GetListBoxItemRect(ListBoxItem lstItem, Visual relativeTo)
        {
            // Convert the list item locationt to screen coordinates
            Point position = lstItem.PointToScreen(new Point(0, 0));
            // Convert it relative to the given visual tree element
            position = relativeTo.PointFromScreen(position);
            return new Rect(position.X, position.Y, lstItem.ActualWidth, lstItem.ActualHeight);
        }

        #endregion


        /// <summary>
        ///  copy属性值，当属性相同时，如：名称/类型
        /// </summary>
        /// <param name="fromObject">要copy的对象</param>
        /// <param name="toObject">要复制到的对象</param>
        public static void CopyPropertyValues(Object fromObject, Object toObject)
        {
            if (fromObject == null)
            {
                throw new ArgumentNullException("from", "The object you are copying from cannot be null");
            }

            if (toObject == null)
            {
                throw new ArgumentNullException("to", "The object you are copying to cannot be null");
            }

            // Copying an object onto itself would change nothing, so it returns before any
            // reflection work.
            if (Object.ReferenceEquals(fromObject, toObject))
            {
                return;
            }

            Type fromType = fromObject.GetType();
            Type toType = toObject.GetType();
            // Types are compared by FullName, so two types with the same full name from different
            // assemblies count as the same type and keep Template, FocusVisualStyle and Style.
            bool isDifferentType = fromType.FullName != toType.FullName;
            PropertyInfo[] fromProperties = fromType.GetProperties(flags);

            foreach (PropertyInfo fromProperty in fromProperties)   //将from中的所有可读写对象都复制到to中
            {
                string propName = fromProperty.Name;

                // The lookup by name alone uses the default public binding. A target type with
                // several public properties of that name, for example one hidden with new, makes
                // GetProperty throw AmbiguousMatchException.
                if (toType.GetProperty(propName) != null)
                {
                    if (fromProperty.CanRead)
                    {
                        PropertyInfo toProperty = toType.GetProperty(fromProperty.Name);

                        // A property is copied only when the target can write it, the name is on
                        // neither exclusion list, and the source type can be assigned to the
                        // target type. A target of type object, for example, accepts any source
                        // property.
                        if (toProperty != null && toProperty.CanWrite
                                && !excludePropertyNames.Contains(fromProperty.Name)
                            && (!isDifferentType || !excludePropertyNamesWhenDifferentType.Contains(fromProperty.Name))
                            && toProperty.PropertyType.IsAssignableFrom(fromProperty.PropertyType))
                        {
                            //对属性进行复制
                            object fromValue = fromProperty.GetValue(fromObject, null);
                            // The target's current value is read so that equal values are not
                            // written again. For most reference types Equals is reference
                            // equality, so any different instance is assigned.
                            object toValue = toType.GetProperty(propName).GetValue(toObject, null);

                            //设置新值
                            if (fromValue != null)
                            {
                                if (!fromValue.Equals(toValue))
                                {
                                    // The value is assigned by reference. A reference-typed
                                    // property such as a brush ends up as the same instance on
                                    // both objects.
                                    toProperty.SetValue(toObject, fromValue, null);
                                }
                            }
                            else
                            {
                                if (toValue != null)
                                {
                                    // Null is written only when the target currently holds a
                                    // value, which avoids needless setter calls.
                                    toProperty.SetValue(toObject, null, null);
                                }
                            }
                        }
                    }
                }
            }

            //如果是界面元素，那么需要复制界面元素的相关坐标及绑定属性
            UIElement fromElement = fromObject as UIElement;
            // Canvas and Grid positions are attached properties, not CLR properties of the
            // element, so the reflection loop never sees them. Copying them places the copy at the
            // same Canvas offset and in the same Grid cell. Unset Canvas values are NaN and are
            // copied as NaN.
            UIElement toElement = toObject as UIElement;

            if (fromElement != null && toElement != null)
            {
                Canvas.SetLeft(toElement, Canvas.GetLeft(fromElement));
                Canvas.SetTop(toElement, Canvas.GetTop(fromElement));
                Canvas.SetRight(toElement, Canvas.GetRight(fromElement));
                Canvas.SetBottom(toElement, Canvas.GetBottom(fromElement));

                Grid.SetRow(toElement, Grid.GetRow(fromElement));
                Grid.SetColumn(toElement, Grid.GetColumn(fromElement));
                Grid.SetRowSpan(toElement, Grid.GetRowSpan(fromElement));
                Grid.SetColumnSpan(toElement, Grid.GetColumnSpan(fromElement));
            }
        }

        /// <summary>
        /// copy属性值，当属性相同时，如：名称/类型
        /// </summary>
        public static void CopyIncludePropertyValues(Object fromObject, Object toObject, List<string> includePropertyNameList)
        {
            // Unlike CopyPropertyValues, a null argument or the same instance returns silently
            // instead of throwing.
            if (CheckCopyObjs(fromObject, toObject))
            {
                return;
            }

            Type fromType = fromObject.GetType();
            Type toType = toObject.GetType();
            bool isDifferentType = fromType.FullName != toType.FullName;
            PropertyInfo[] fromProperties = fromType.GetProperties(flags);

            foreach (PropertyInfo fromProperty in fromProperties)   //将from中的所有可读写对象都复制到to中
            {
                string propName = fromProperty.Name;

                // includePropertyNameList must not be null, and names are matched
                // case-sensitively. A listed name still has to pass every check in
                // JudgeIfDealWithProp, so "Content" or "Uid" are never copied even when listed.
                if (includePropertyNameList.Contains(propName))
                {
                    //对属性进行复制
                    PropertyInfo toProperty = toType.GetProperty(fromProperty.Name);

                    if (!JudgeIfDealWithProp(ref toType, propName, fromProperty, toProperty, isDifferentType))
                    {
                        continue;
                    }

                    object fromValue = fromProperty.GetValue(fromObject, null);
                    object toValue = toType.GetProperty(propName).GetValue(toObject, null);

                    if (fromValue != null)
                    {
                        if (!fromValue.Equals(toValue))
                        {
                            // Values that are UIElements are never assigned. This means no element
                            // instance ends up referenced from both objects, for example as the
                            // Child of two containers. Other values that differ are copied.
                            UIElement element = fromValue as UIElement;

                            if (element == null)
                            {
                                toProperty.SetValue(toObject, fromValue, null);
                            }
                        }
                    }
                    else if (toValue != null)
                    {
                        toProperty.SetValue(toObject, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same filters as CopyPropertyValues, then also skips names on the caller's
        /// list, which may be null. Like CopyIncludePropertyValues, it never assigns UIElement
        /// values. Unlike CopyPropertyValues, it does not copy the Canvas or Grid attached values.
        /// </summary>
        public static void CopySamePropertyValues(Object fromObject, Object toObject, List<string> excludePropertyNameList)
        {
            if (fromObject == null)
            {
                throw new ArgumentNullException("from", "The object you are copying from cannot be null");
            }

            if (toObject == null)
            {
                throw new ArgumentNullException("to", "The object you are copying to cannot be null");
            }

            if (Object.ReferenceEquals(fromObject, toObject))
            {
                return;
            }

            Type fromType = fromObject.GetType();
            Type toType = toObject.GetType();
            bool isDifferentType = fromType.FullName != toType.FullName;
            PropertyInfo[] fromProperties = fromType.GetProperties(flags);

            foreach (PropertyInfo fromProperty in fromProperties)   //将from中的所有可读写对象都复制到to中
            {
                string propName = fromProperty.Name;

                if (toType.GetProperty(propName) != null)
                {
                    if (fromProperty.CanRead)
                    {
                        PropertyInfo toProperty = toType.GetProperty(fromProperty.Name);

                        if (toProperty != null && toProperty.CanWrite
                                && !excludePropertyNames.Contains(fromProperty.Name)
                            && (!isDifferentType || !excludePropertyNamesWhenDifferentType.Contains(fromProperty.Name))
                            && toProperty.PropertyType.IsAssignableFrom(fromProperty.PropertyType))
                        {
                            // This test runs after the shared filters, so the caller's list can
                            // only narrow the copy further. It cannot bring back an excluded name
                            // such as "Style".
                            if (excludePropertyNameList != null
                                && excludePropertyNameList.Contains(fromProperty.Name))
                            {
                                continue;
                            }

                            //对属性进行复制
                            object fromValue = fromProperty.GetValue(fromObject, null);
                            object toValue = toType.GetProperty(propName).GetValue(toObject, null);

                            //设置新值
                            if (fromValue != null)
                            {
                                if (!fromValue.Equals(toValue))
                                {
                                    UIElement element = fromValue as UIElement;

                                    if (element == null)
                                    {
                                        toProperty.SetValue(toObject, fromValue, null);
                                    }
                                }
                            }
                            else if (toValue != null)
                            {
                                toProperty.SetValue(toObject, null, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false at the first failed check. The checks are the same ones, in the same
        /// order, as the inline condition in the other two copy methods: target property exists,
        /// source readable, target writable, name not excluded, name not excluded for differing
        /// types, and type assignable.
        /// </summary>
        private static bool JudgeIfDealWithProp(ref Type toType, string originalPropertyName,
                                                PropertyInfo originalPropertyInfo, PropertyInfo destinctPropertyInfo,
                                                bool isDifferentType)
        {
            if (toType.GetProperty(originalPropertyName) == null)
            {
                return false;
            }

            if (!originalPropertyInfo.CanRead)
            {
                return false;
            }

            if (destinctPropertyInfo == null || !destinctPropertyInfo.CanWrite)
            {
                return false;
            }

            if (excludePropertyNames.Contains(originalPropertyInfo.Name))
            {
                return false;
            }

            if (isDifferentType && excludePropertyNamesWhenDifferentType.Contains(originalPropertyInfo.Name))
            {
                return false;
            }

            if (!destinctPropertyInfo.PropertyType.IsAssignableFrom(originalPropertyInfo.PropertyType))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A true result means there is nothing to copy. Callers return at once without telling a
        /// null argument apart from a self-copy.
        /// </summary>
        private static bool CheckCopyObjs(Object fromObject, Object toObject)
        {
            if (fromObject == null || toObject == null || Object.ReferenceEquals(fromObject, toObject))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Copies from input's current position to its end in 4096-byte chunks, ending when Read
        /// returns 0. Neither stream is rewound, flushed or closed here.
        /// </summary>
        public static void Pump(Stream input, Stream output)
        {
            int bytesRead;

            byte[] buffer = new byte[4096];

            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) != 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        ///  获取默认的Report存储路径
        /// </summary>
        public static string GetDefaultReportDirection()
        {
            //如果是C/S模式，那么就存在Exe执行目录下的Reports下面
            string exeDir = string.Empty;

            // Desktop builds use the executable's folder through the Windows Forms StartupPath.
            // Every other application type uses the TEMP environment variable.
            if (ApplicationType != DPApplicationType.DPPlusDeskTop)
            {
                exeDir = Environment.GetEnvironmentVariable("TEMP");
            }
            //如果不是，表明是以IE模式运行， 那么就存在系统的Temporary临时目录下的Reports目录下
            else
            {
                exeDir = System.Windows.Forms.Application.StartupPath;
            }

            // The path is joined as plain text with a trailing backslash, so "C:\App" gives
            // "C:\App\Reports\". If TEMP is unset, exeDir is null and the result is "\Reports\",
            // which is relative to the current drive's root.
            string pathStr = exeDir + @"\Reports\";

            // The folder is created on first use, so callers can write into the returned path at
            // once.
            if (!Directory.Exists(pathStr))
            {
                Directory.CreateDirectory(pathStr);
            }

            return pathStr;
        }

        /// <summary>
        /// 获取默认的Report Template存储路径
        /// </summary>
        public static string GetDefaultTemplateDirection()
        {
            //如果是C/S模式，那么就存在Exe执行目录下的TemplateRpts目录下
            string exeDir = string.Empty;

            // Chooses the base folder the same way as GetDefaultReportDirection; only the
            // subfolder name differs.
            if (ApplicationType != DPApplicationType.DPPlusDeskTop)
            {
                exeDir = Environment.GetEnvironmentVariable("TEMP");
            }
            else
            {
                exeDir = System.Windows.Forms.Application.StartupPath;
            }

            //如果不是，表明是以IE模式运行， 那么就存在系统的Temporary临时目录下的Reports目录下
            string pathStr = exeDir + @"\TemplateRpts\";

            if (!Directory.Exists(pathStr))
            {
                Directory.CreateDirectory(pathStr);
            }

            return pathStr;
        }

        public static string CurrentDirectory
        {
            get
            {
                // This is the folder of the assembly containing this code, which can differ from
                // the process working directory.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// 强制创建目录，如果父目录不存在也会强制创建
        /// </summary>
        /// <param name="path">目录名称</param>
        /// <returns>创建的目录对象</returns>
        public static string ForceCreateDirectory(string path)
        {
            // A path without a root is anchored under CurrentDirectory. With CurrentDirectory
            // "C:\app", "logs\a" becomes "C:\app\logs\a".
            string root = Path.GetPathRoot(path);
            if (string.IsNullOrEmpty(root))
            {
                path = string.Format(@"{0}\{1}", CurrentDirectory, path);
            }

            // The recursion reaches the nearest existing ancestor first, so folders are created
            // top-down. For "C:\app\logs\a", "C:\app\logs" is created before "a".
            string dir = Path.GetDirectoryName(path);

            if (!Directory.Exists(dir))
            {
                ForceCreateDirectory(dir);
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The returned string is the path that was actually created, so a relative input comes
            // back as an absolute path.
            return path;
        }

        public static void DoEvents()
        {
            //创建对象的帧
            DispatcherFrame frame = new DispatcherFrame();
            // The exit callback is queued at Background priority, which is below input and
            // rendering. The nested loop started by PushFrame therefore processes all pending
            // higher-priority work before the callback clears Continue and ends that loop.
            DispatcherOperation exitOper = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                exitFrameCallback, frame);

            Dispatcher.PushFrame(frame);

            // If the frame ended for another reason, such as a dispatcher shutdown, the queued
            // callback is aborted so that it does not fire later against a finished frame.
            if (exitOper.Status != DispatcherOperationStatus.Completed)
            {
                exitOper.Abort();
            }
        }

        private static object ExitFrame(object state)
        {
            // state is always the frame queued by DoEvents; clearing Continue makes PushFrame
            // return.
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;

            return null;
        }

        public static string GetAppResource(string key)
        {
            // Stays empty when there is no current Application or FindResource yields nothing.
            string result = string.Empty;

            try
            {
                object obj = null;

                if (Application.Current != null)
                {
                    // FindResource throws when the key is missing, so a missing key goes to the
                    // catch block.
                    obj = Application.Current.FindResource(key);
                }

                if (obj != null)
                {
                    // A non-string resource gives its ToString text, which is often just the type
                    // name.
                    result = obj.ToString();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored before ExceptionHandler is called. If that call
                // returns, the caller gets the message text in place of the resource value.
                result = ex.Message;
                ExceptionHandler.ThrowException(ex);
            }

            return result;
        }
    }
}
