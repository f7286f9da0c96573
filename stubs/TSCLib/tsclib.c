/*
 * TSCLib stand-in (stubs/, not part of the program): the TSC label printer's Windows library
 * TSCLib.dll as a plain Linux shared library, libTSCLib.so, for the calls PrintBarcode.cs makes.
 * It prints nothing: each call is appended as a readable, TSPL-like line to a file named after
 * the port (the printer name given to openport) plus ".txt" in the working directory.
 * Build: gcc -shared -fPIC -o libTSCLib.so tsclib.c
 */
#include <stdarg.h>
#include <stdio.h>

static FILE *out;

static int line(const char *format, ...)
{
    va_list args;
    if (out == NULL)
        return 0;
    va_start(args, format);
    vfprintf(out, format, args);
    va_end(args);
    fputc('\n', out);
    fflush(out);
    return 1;
}

int openport(const char *port)
{
    char path[1024];
    snprintf(path, sizeof path, "%s.txt", port);
    out = fopen(path, "a");
    return line("OPEN \"%s\"", port);
}

int closeport(void)
{
    int done = line("CLOSE");
    if (out != NULL)
        fclose(out);
    out = NULL;
    return done;
}

int setup(const char *width, const char *height, const char *speed, const char *density,
          const char *sensor, const char *vertical, const char *offset)
{
    line("SIZE %s mm, %s mm", width, height);
    line("SPEED %s", speed);
    line("DENSITY %s", density);
    if (sensor[0] == '1')
        return line("BLINE %s mm, %s mm", vertical, offset);
    return line("GAP %s mm, %s mm", vertical, offset);
}

int clearbuffer(void)
{
    return line("CLS");
}

int windowsfont(int x, int y, int fontheight, int rotation, int fontstyle, int fontunderline,
                const char *facename, const char *content)
{
    return line("TEXT %d,%d,\"%s\",%d,%d,%d,%d,\"%s\"", x, y, facename, rotation, fontheight,
                fontstyle, fontunderline, content);
}

int barcode(const char *x, const char *y, const char *type, const char *height, const char *readable,
            const char *rotation, const char *narrow, const char *wide, const char *code)
{
    return line("BARCODE %s,%s,\"%s\",%s,%s,%s,%s,%s,\"%s\"", x, y, type, height, readable,
                rotation, narrow, wide, code);
}

int sendcommand(const char *command)
{
    return line("%s", command);
}

int printlabel(const char *sets, const char *copies)
{
    return line("PRINT %s,%s", sets, copies);
}
