-- The site's tables (Model1.ssdl) and the admin account that AdminExtended.LoginChecker reads (Id 1).
CREATE TABLE "Admins" ("Id" serial PRIMARY KEY, "UserName" text, "Password" text);
CREATE TABLE "Brands" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Categories" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Customers" ("Id" serial PRIMARY KEY, "Name" text, "Adderss" text, "Phone" text, "Email" text, "Password" text);
CREATE TABLE "Histories" ("Id" serial PRIMARY KEY, "Cid" integer, "Pid" integer, "Date" timestamp);
CREATE TABLE "Products" ("Id" serial PRIMARY KEY, "Cid" integer, "Bid" integer, "Name" text, "Description" text, "Price" double precision, "Image" bytea, "Path" text, "Category1" text, "Brand1" text);
INSERT INTO "Admins" ("Id", "UserName", "Password") VALUES (1, 'admin', 'admin');
