// 通知模块的命名空间:edit.aspx.cs 引用它,但不用其中的成员
namespace ZenviVia.Notify
{
}
