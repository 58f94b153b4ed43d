// Unity's Mono compiler let `using MyLibrary;` reach the namespace MyLibrary.MyDataType as
// `MyDataType.X`; Roslyn does not, so the build names that namespace once for every file.
global using MyDataType = MyLibrary.MyDataType;
