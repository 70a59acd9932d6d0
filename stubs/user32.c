/*
 * Stand-in for user32.dll, the Windows window manager library, which does not exist off
 * Windows. The library calls one function of it, SetForegroundWindow, before it shows a
 * dialog. Under Mono the dialog is shown and activated by Windows Forms itself, and there is
 * no window manager call to make here, so the stand-in only reports whether a window handle
 * was given. src/CyreZo.dll.config maps user32.dll to this library.
 */
int SetForegroundWindow(void *ptrHandle)
{
	return ptrHandle != 0;
}
