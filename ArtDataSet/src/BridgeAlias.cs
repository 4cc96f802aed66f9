// Toolpath bridges are SettingsData.Bridge; 012's own Bridge.cs, a repeat of that class, is not built.
global using Bridge = SettingsData.Bridge;
